using System;
using System.Collections.Generic;

namespace CPDev.STComp05
{
    public enum STTokenType
    {
        IDENTIFIER,
        INTEGER,
        REAL,
        OPERATOR,
        UNKNOWN
    }

    /// <summary>
    /// One token: its text, kind and place in the source. Arity counts the indexes of a "[]"
    /// operator.
    /// </summary>
    public class STToken
    {
        public string Tekst;
        public STTokenType Typ;
        public int Line;
        public int Column;
        public int Arity;

        public STToken(string tekst, STTokenType typ, int line, int column)
        {
            Tekst = tekst;
            Typ = typ;
            Line = line;
            Column = column;
        }
    }

    /// <summary>
    /// Tokens with a read position that the parser moves forward.
    /// </summary>
    public class TokenList : List<STToken>
    {
        public int Position;

        /// <summary>
        /// Moves the read position to the first token; false when there is none.
        /// </summary>
        public bool AdjustToZeroItem()
        {
            Position = 0;
            return Count > 0;
        }

        public STToken Current
        {
            get { return Position < Count ? this[Position] : null; }
        }

        public int Left
        {
            get { return Count - Position; }
        }
    }

    /// <summary>
    /// Splits structured text into identifiers, numbers and one-character operators. Integers
    /// keep their text as written (16#FF, 1_000); a number with a fraction or exponent is REAL.
    /// </summary>
    public class STTokenizer
    {
        // Tab stops for the columns given to tokens.
        private int tabSize;

        public STTokenizer(int tabSize)
        {
            this.tabSize = tabSize > 0 ? tabSize : 1;
        }

        public TokenList TokenizeSTStream(char[] src, int line)
        {
            TokenList tokens = new TokenList();
            int column = 1;
            int i = 0;
            while (i < src.Length)
            {
                char c = src[i];
                int start = i;
                if (c == '\n')
                {
                    line++;
                    column = 1;
                    i++;
                    continue;
                }
                if (char.IsWhiteSpace(c))
                {
                    column = c == '\t' ? ((column - 1) / tabSize + 1) * tabSize + 1 : column + 1;
                    i++;
                    continue;
                }
                STTokenType typ;
                if (char.IsLetter(c) || c == '_')
                {
                    while (i < src.Length && (char.IsLetterOrDigit(src[i]) || src[i] == '_'))
                        i++;
                    typ = STTokenType.IDENTIFIER;
                }
                else if (char.IsDigit(c))
                {
                    typ = STTokenType.INTEGER;
                    while (i < src.Length && (char.IsDigit(src[i]) || src[i] == '_'))
                        i++;
                    if (i < src.Length && src[i] == '#')
                    {
                        // Based integer such as 16#FF: the digits are checked when it is parsed.
                        i++;
                        while (i < src.Length && (char.IsLetterOrDigit(src[i]) || src[i] == '_'))
                            i++;
                    }
                    else
                    {
                        if (i + 1 < src.Length && src[i] == '.' && char.IsDigit(src[i + 1]))
                        {
                            typ = STTokenType.REAL;
                            i++;
                            while (i < src.Length && (char.IsDigit(src[i]) || src[i] == '_'))
                                i++;
                        }
                        if (i < src.Length && (src[i] == 'e' || src[i] == 'E'))
                        {
                            typ = STTokenType.REAL;
                            i++;
                            if (i < src.Length && (src[i] == '+' || src[i] == '-'))
                                i++;
                            while (i < src.Length && char.IsDigit(src[i]))
                                i++;
                        }
                    }
                }
                else
                {
                    typ = "+-*/=<>&()[].,:;".IndexOf(c) >= 0 ? STTokenType.OPERATOR : STTokenType.UNKNOWN;
                    i++;
                }
                tokens.Add(new STToken(new string(src, start, i - start), typ, line, column));
                column += i - start;
            }
            return tokens;
        }
    }
}

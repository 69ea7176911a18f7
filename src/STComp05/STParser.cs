using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace CPDev.STComp05
{
    /// <summary>
    /// A program unit the parser works for; its name and line offset place error messages.
    /// </summary>
    public class STProgram
    {
        public string Nazwa;
        public int fSrcLineOffset;
        public SrcCodeInfo fSourceCodeInfo;
    }

    public class SrcCodeInfo
    {
        public enum SourceType
        {
            INTERNAL
        }

        public SrcCodeInfo(SourceType type)
        {
        }
    }

    /// <summary>
    /// A node of an expression tree: operators ("." and "[]") hold their operands in order,
    /// names and numbers are leaves.
    /// </summary>
    public class ExpressionNode
    {
        public STToken Data;
        public List<ExpressionNode> Nodes = new List<ExpressionNode>();

        public ExpressionNode(STToken data)
        {
            Data = data;
        }

        public ExpressionNode FirstChildNode
        {
            get { return Nodes.Count > 0 ? Nodes[0] : null; }
        }

        public ExpressionNode LastChildNode
        {
            get { return Nodes.Count > 0 ? Nodes[Nodes.Count - 1] : null; }
        }

        /// <summary>
        /// Depth of the deepest leaf, counted from depth; a leaf gives depth itself.
        /// </summary>
        public int GetTreeDepth(int depth)
        {
            int max = depth;
            foreach (ExpressionNode n in Nodes)
            {
                max = Math.Max(max, n.GetTreeDepth(depth + 1));
            }
            return max;
        }
    }

    /// <summary>
    /// Parses literals and the access expressions of structured text: names, member access
    /// (a.b) and indexes (a[1,2]), nested in any order.
    /// </summary>
    public class STParser
    {
        public class ParserArguments
        {
            public enum CompilerPhaseMode
            {
                STCNormalExecution
            }

            public IdentRoot GlobalRoot;
            public List<string> Errors;
            public TokenList Tokens;
        }

        private static readonly string[] elementaryTypes = { "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "USINT",
            "INT", "UINT", "DINT", "UDINT", "LINT", "ULINT", "REAL", "LREAL", "TIME", "DATE", "TIME_OF_DAY", "TOD",
            "DATE_AND_TIME", "DT", "STRING" };
        private static readonly Regex intPattern = new Regex(@"^[+-]?(?:(\d(?:_?\d)*)|2#([01](?:_?[01])*)|8#([0-7](?:_?[0-7])*)|16#([0-9A-Fa-f](?:_?[0-9A-Fa-f])*))$");
        private static readonly Regex floatPattern = new Regex(@"^[+-]?\d(?:_?\d)*(?:\.\d(?:_?\d)*)?(?:[eE][+-]?\d+)?$");

        public ParserArguments GetDefaultParserArgumentsInstance()
        {
            return new ParserArguments { GlobalRoot = new IdentRoot(), Errors = new List<string>(), Tokens = new TokenList() };
        }

        /// <summary>
        /// Registers the elementary types with their sizes in bytes, taken from the target's type
        /// table; STRING, whose length the type does not give, stays unallocated.
        /// </summary>
        public void RegisterElementaryTypes(IdentRoot root, List<string> errors)
        {
            foreach (string name in elementaryTypes)
            {
                int size = ProcDCP.CPType.Parse(name).SizeOf();
                STAbstractType type = new STAbstractType { Nazwa = name, fAllocSize = size };
                type.fAllocated = size > 0 ? AllocStatus.ALLOCATED : AllocStatus.NOT_ALLOCATED;
                if (!root.RegisterType(type) && errors != null)
                {
                    errors.Add(string.Format("Type {0} is already defined", name));
                }
            }
        }

        /// <summary>
        /// Loads the VM specification: an XML file whose root is CPDEV with a version "1.x" and a
        /// VMSPEC element. vmSpec gives its USER/version text, or the error when it fails.
        /// version is the compiler version asking; every 1.x specification serves it.
        /// </summary>
        public bool LoadInitialDataEx2(string vmSpecPath, ParserArguments args, string version, out string vmSpec)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(vmSpecPath);
            }
            catch (Exception e)
            {
                vmSpec = string.Format("Cannot load VM specification \"{0}\": {1}", vmSpecPath, e.Message);
                args.Errors.Add(vmSpec);
                return false;
            }
            XmlElement root = doc.DocumentElement;
            if (root.Name != ConfigManager.ConfigManager.ROM.gCPDevRootConst || !root.GetAttribute("version").StartsWith("1.") || root["VMSPEC"] == null)
            {
                vmSpec = string.Format("\"{0}\" is not a VM specification", vmSpecPath);
                args.Errors.Add(vmSpec);
                return false;
            }
            XmlNode userVersion = root.SelectSingleNode("VMSPEC/USER/version");
            vmSpec = userVersion != null ? userVersion.InnerText : string.Empty;
            return true;
        }

        /// <summary>
        /// Parses one expression from args.Tokens at its position into postfix order ("a[1].b"
        /// gives a 1 [] b .). Returns null on a syntax error, which goes to args.Errors;
        /// tokensLeft counts the tokens after the expression.
        /// </summary>
        public TokenList ParseExpression(ParserArguments args, out int tokensLeft)
        {
            TokenList output = new TokenList();
            bool ok = ParseAccess(args.Tokens, output, args.Errors);
            tokensLeft = args.Tokens.Left;
            return ok ? output : null;
        }

        private bool ParseAccess(TokenList tokens, TokenList output, List<string> errors)
        {
            STToken t = tokens.Current;
            if (t == null)
            {
                errors.Add("Expression expected");
                return false;
            }
            tokens.Position++;
            if (t.Typ == STTokenType.OPERATOR && t.Tekst == "-" && tokens.Current != null && tokens.Current.Typ == STTokenType.INTEGER)
            {
                // A minus before a number, as in a negative index, belongs to the number.
                t = new STToken("-" + tokens.Current.Tekst, STTokenType.INTEGER, t.Line, t.Column);
                tokens.Position++;
            }
            if (t.Typ == STTokenType.INTEGER)
            {
                long value;
                if (!ParseLInt(t.Tekst, out value, errors))
                    return false;
                output.Add(new STToken(value.ToString(CultureInfo.InvariantCulture), t.Typ, t.Line, t.Column));
                return true;
            }
            if (t.Typ != STTokenType.IDENTIFIER)
            {
                errors.Add(string.Format("({0},{1}): unexpected \"{2}\"", t.Line, t.Column, t.Tekst));
                return false;
            }
            output.Add(t);
            while (tokens.Current != null && (tokens.Current.Tekst == "." || tokens.Current.Tekst == "["))
            {
                STToken op = tokens.Current;
                tokens.Position++;
                if (op.Tekst == ".")
                {
                    if (tokens.Current == null || tokens.Current.Typ != STTokenType.IDENTIFIER)
                    {
                        errors.Add(string.Format("({0},{1}): member name expected", op.Line, op.Column));
                        return false;
                    }
                    output.Add(tokens.Current);
                    output.Add(op);
                    tokens.Position++;
                    continue;
                }
                STToken index = new STToken("[]", STTokenType.OPERATOR, op.Line, op.Column);
                do
                {
                    if (index.Arity > 0)
                        tokens.Position++;
                    if (!ParseAccess(tokens, output, errors))
                        return false;
                    index.Arity++;
                }
                while (tokens.Current != null && tokens.Current.Tekst == ",");
                if (tokens.Current == null || tokens.Current.Tekst != "]")
                {
                    errors.Add(string.Format("({0},{1}): \"]\" expected", op.Line, op.Column));
                    return false;
                }
                tokens.Position++;
                output.Add(index);
            }
            return true;
        }

        /// <summary>
        /// Builds the tree from the postfix list of ParseExpression: a "." node holds the
        /// expression and the member name, a "[]" node the array expression and then its indexes.
        /// </summary>
        public bool CreateExpressionTree(STProgram program, TokenList postfix, ParserArguments args, out ExpressionNode root)
        {
            Stack<ExpressionNode> stack = new Stack<ExpressionNode>();
            root = null;
            foreach (STToken t in postfix)
            {
                ExpressionNode node = new ExpressionNode(t);
                if (t.Typ == STTokenType.OPERATOR)
                {
                    int operands = t.Tekst == "." ? 2 : t.Arity + 1;
                    if (stack.Count < operands)
                    {
                        args.Errors.Add(string.Format("{0}({1}): operand missing for \"{2}\"", program.Nazwa, t.Line + program.fSrcLineOffset, t.Tekst));
                        return false;
                    }
                    for (int i = 0; i < operands; i++)
                        node.Nodes.Insert(0, stack.Pop());
                }
                stack.Push(node);
            }
            if (stack.Count != 1)
            {
                args.Errors.Add(string.Format("{0}: not one expression", program.Nazwa));
                return false;
            }
            root = stack.Pop();
            return true;
        }

        /// <summary>
        /// Integer literal with an optional sign, '_' between digits and a 2#, 8# or 16# base;
        /// false when it does not fit an int.
        /// </summary>
        public static bool ParseIntST(string text, out int value)
        {
            long l;
            value = 0;
            if (!ParseLInt(text, out l, null) || l < int.MinValue || l > int.MaxValue)
                return false;
            value = (int)l;
            return true;
        }

        /// <summary>
        /// As ParseIntST for 64 bits; based literals may use all 64 bits (16#FFFFFFFFFFFFFFFF is
        /// -1). A failure is added to errors unless that is null.
        /// </summary>
        public static bool ParseLInt(string text, out long value, List<string> errors)
        {
            value = 0;
            string s = (text ?? string.Empty).Trim();
            Match m = intPattern.Match(s);
            if (m.Success)
            {
                int radix = m.Groups[1].Success ? 10 : m.Groups[2].Success ? 2 : m.Groups[3].Success ? 8 : 16;
                string digits = m.Groups[radix == 10 ? 1 : radix == 2 ? 2 : radix == 8 ? 3 : 4].Value.Replace("_", "");
                bool negative = s.StartsWith("-");
                try
                {
                    ulong magnitude = 0;
                    foreach (char c in digits)
                        magnitude = checked(magnitude * (ulong)radix + (ulong)Convert.ToInt32(c.ToString(), 16));
                    if (radix == 10 && magnitude > (negative ? 9223372036854775808UL : long.MaxValue))
                        throw new OverflowException();
                    value = negative ? unchecked(-(long)magnitude) : unchecked((long)magnitude);
                    return true;
                }
                catch (OverflowException)
                {
                }
            }
            if (errors != null)
                errors.Add(string.Format("Invalid integer literal: {0}", text));
            return false;
        }

        /// <summary>
        /// Real or integer literal with an optional sign, '_' between digits, a '.' fraction and
        /// an exponent. errors is not used.
        /// </summary>
        public static bool ParseFloat(string text, out double value, List<string> errors)
        {
            value = 0;
            string s = (text ?? string.Empty).Trim();
            return floatPattern.IsMatch(s) && double.TryParse(s.Replace("_", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                && !double.IsInfinity(value);
        }
    }
}

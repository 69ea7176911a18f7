using System;

namespace ProcDCP
{
    /// <summary>
    /// Type codes of the control program's variables. IEC names, access-width names and *_type
    /// names that mean the same width and sign share one value.
    /// </summary>
    public enum CPTypes
    {
        Undefined = 0,
        BOOL = 1, bool_type = BOOL, Hex8 = BOOL,
        BYTE = 2, byte_type = BYTE, Byte = BYTE,
        USINT = 3, usint_type = USINT, Oct8 = USINT,
        SINT = 4, sint_type = SINT, Int8 = SINT,
        INT = 5, int_type = INT, Int16 = INT,
        UINT = 6, uint_type = UINT, Uint16 = UINT,
        WORD = 7, word_type = WORD, Word = WORD,
        UDINT = 8, udint_type = UDINT, Uint32 = UDINT,
        DWORD = 9, dword_type = DWORD, DWord = DWORD,
        TIME = 10, time_type = TIME, Time = TIME,
        DATE = 11, utime_type = DATE, Hex32 = DATE,
        uround_type = 12, Oct32 = uround_type,
        DINT = 13, dint_type = DINT, Int32 = DINT,
        TIME_OF_DAY = 14, timeofday_type = TIME_OF_DAY, Date = TIME_OF_DAY,
        LINT = 15, date_type = LINT, Int64 = LINT,
        ULINT = 16, utod_type = ULINT, Uint64 = ULINT,
        LWORD = 17, ulwrd_type = LWORD, Hex64 = LWORD,
        DATE_AND_TIME = 18, udate_type = DATE_AND_TIME, Oct64 = DATE_AND_TIME,
        REAL = 19, real_type = REAL, Real = REAL,
        LREAL = 20, lreal_type = LREAL, LongReal = LREAL,
        STRING = 21, ansistring_type = STRING,
        WSTRING = 22, wstring_type = WSTRING,
        BIT = 23,
        SHORT = 24,
        FixedPoint = 25,
    }

    /// <summary>
    /// A variable's type, parsed from the type name of a .dcp file.
    /// </summary>
    public struct CPType
    {
        // Indexed by the CPTypes value.
        private static readonly string[] names = { "Undefined", "BOOL", "BYTE", "USINT", "SINT", "INT", "UINT",
            "WORD", "UDINT", "DWORD", "TIME", "DATE", "UROUND", "DINT", "TIME_OF_DAY", "LINT", "ULINT", "LWORD",
            "DATE_AND_TIME", "REAL", "LREAL", "STRING", "WSTRING", "BIT", "SHORT", "FixedPoint" };
        private static readonly int[] sizes = { 0, 1, 1, 1, 1, 2, 2, 2, 4, 4, 4, 4, 4, 4, 4, 8, 8, 8, 8, 4, 8, 0, 0, 1, 2, 4 };

        private CPTypes type;

        public CPType(CPTypes type)
        {
            this.type = type;
        }

        /// <summary>
        /// Case-insensitive; TOD and DT stand for TIME_OF_DAY and DATE_AND_TIME. Unknown text gives
        /// Undefined.
        /// </summary>
        public static CPType Parse(string typeName)
        {
            string name = (typeName ?? String.Empty).Trim().ToUpperInvariant();
            if (name == "TOD") name = "TIME_OF_DAY";
            if (name == "DT") name = "DATE_AND_TIME";
            for (int i = 1; i < names.Length; i++)
            {
                if (names[i].ToUpperInvariant() == name)
                    return new CPType((CPTypes)i);
            }
            return new CPType(CPTypes.Undefined);
        }

        /// <summary>
        /// Size in bytes; 0 for Undefined and the strings, whose length the type does not give.
        /// </summary>
        public int SizeOf()
        {
            return sizes[(int)type];
        }

        public override string ToString()
        {
            return names[(int)type];
        }

        public static implicit operator CPTypes(CPType t) { return t.type; }
        public static implicit operator CPType(CPTypes t) { return new CPType(t); }
        public static bool operator ==(CPType a, CPType b) { return a.type == b.type; }
        public static bool operator !=(CPType a, CPType b) { return a.type != b.type; }
        public override bool Equals(object obj) { return obj is CPType && ((CPType)obj).type == type; }
        public override int GetHashCode() { return (int)type; }
    }

    /// <summary>
    /// How a value is shown: Default by its type, SymbolicFormat in hexadecimal, Binary, or Bool.
    /// </summary>
    public enum DisplayFormats { Default = 0, SymbolicFormat, Binary, Bool }

    public static class CPTypeDisplayFormats
    {
        /// <summary>
        /// Integer types offer all formats, REAL and the time types hexadecimal and binary besides
        /// the default, and the others only the default.
        /// </summary>
        public static DisplayFormats[] GetDisplayFormats(CPType type)
        {
            switch ((CPTypes)type)
            {
                case CPTypes.BOOL:
                case CPTypes.BYTE:
                case CPTypes.BIT:
                case CPTypes.SINT:
                case CPTypes.SHORT:
                case CPTypes.WORD:
                case CPTypes.USINT:
                case CPTypes.INT:
                case CPTypes.DWORD:
                    return new DisplayFormats[] { DisplayFormats.Default, DisplayFormats.SymbolicFormat, DisplayFormats.Binary, DisplayFormats.Bool };
                case CPTypes.REAL:
                case CPTypes.TIME:
                case CPTypes.DATE:
                case CPTypes.TIME_OF_DAY:
                    return new DisplayFormats[] { DisplayFormats.Default, DisplayFormats.SymbolicFormat, DisplayFormats.Binary };
                default:
                    return new DisplayFormats[] { DisplayFormats.Default };
            }
        }
    }
}

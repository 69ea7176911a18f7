/*
 * Models one simulator variable as a bindable object whose value is kept as invariant-culture
 * text, with PropertyChanged and ValueChanged announcing edits. Typed text comes in through
 * DisplayValue or Parse, which turn it into the stored form for each CPTypes case. DisplayValue
 * reads it back through DisplayValueAs in the chosen DisplayFormat and updates Valid on the way.
 * FromProcDCP copies a ProcDCP.Variable and its sub members into this tree, linking children to
 * parents through AddMember. Context menus list the formats a type allows and switch the format
 * when an item is clicked; the array, struct and extension types build on these pieces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Windows.Forms;

namespace CPSim
{
    public class Variable: System.ComponentModel.INotifyPropertyChanged
    {
        public event EventHandler ValueChanged;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when nobody has subscribed, so it is safe to call before any binding
        /// exists.
        /// </summary>
        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Recursively converts a ProcDCP.Variable and its sub members; null in gives null out.
        /// Each child is attached through AddMember, so its Parent points at the new copy rather
        /// than at the source object.
        /// </summary>
        public static Variable FromProcDCP(ProcDCP.Variable pVariable)
        {
            if (pVariable == null)
                return null;
            Variable ret = new Variable(pVariable.Name, pVariable.Type, pVariable.Address);
            ret.Active = pVariable.Active;
            ret.ArraySize = pVariable.Size;
            // The value is set before Constant, which blocks later writes.
            ret.Value = pVariable.Value;
            ret.Constant = pVariable.Constant;
            // Replaces the ShortName default that the constructor set; an empty value still falls
            // back to Name when read.
            ret.DisplayName = pVariable.DisplayName;
            ret.Hidden = pVariable.Hidden;
            // Copied last because the Value setter above reads DisplayValue, which may have
            // rewritten Valid while comparing display texts.
            ret.Valid = pVariable.Valid;
        
            if (pVariable.SubMembers != null)
            {
                foreach (ProcDCP.Variable subMember in pVariable.SubMembers)
                {
                    ret.AddMember( FromProcDCP( subMember ) );
                }
            }

            return ret;
        }

        #region Sub Members handling
        public bool Constant = false;
        public bool Valid = true;

        /// <summary>
        /// Stays null until the first AddMember call, so code reading SubMembers must allow for
        /// null on leaf variables.
        /// </summary>
        private List<Variable> subMembers = null;
        public List<Variable> SubMembers
        { get { return subMembers; } }

        private Variable parent = null;
        public Variable Parent { get; set; }
        /// <summary>
        /// Sets the member's Parent to this variable and appends it, creating the list on first
        /// use; the result is always true.
        /// </summary>
        public bool AddMember(Variable member)
        {
            member.Parent = this;
            if (subMembers == null)
            {
                subMembers = new List<Variable>();
            }
            SubMembers.Add(member);
            return true;
        }
        #endregion
        public UInt32 ParentOffset { get; set; }

        public Int32 ArraySize = 0;

        private String sName;
        public String Name
        {
            get { return sName; }
            set { sName = value; NotifyPropertyChanged("Name"); }
        }

        private String sDisplayName;
        public String DisplayName
        {
            // Falls back to Name when no display name was set or it was set to an empty string.
            get { if (!String.IsNullOrEmpty(sDisplayName)) return sDisplayName; return Name; }
            set { sDisplayName = value; NotifyPropertyChanged("DisplayName"); }
        }
        private UInt32 uAddress;
        public UInt32 Address
        {
            get { return uAddress; }
            set { uAddress = value; NotifyPropertyChanged("Address"); }
        }
        private VMTask mTask;
        public VMTask Task
        {
            get { return mTask; }
            set { mTask = value; NotifyPropertyChanged("Task"); }
        }
        String sValue;
        private ProcDCP.CPType eType;
        public ProcDCP.CPType Type
        {
            get { return eType; }
            set
            {
                eType = value;
                NotifyPropertyChanged("Type");
            }
        }

        private String complexType = null;
        /// <summary>
        /// Reads as the CPType name unless a type text was stored, which happens only when that
        /// text parsed to Undefined.
        /// </summary>
        public String TypeName
        {
            get { if (String.IsNullOrEmpty(complexType)) return Type.ToString(); return complexType; }
            set
            {
                Type = ProcDCP.CPType.Parse(value);
                if (Type == ProcDCP.CPTypes.Undefined)
                {
                    complexType = value;
                }
            }
        }
        //----------------------------- Value ------------------------
        public String Value
        {
            get { return sValue; }
            set { 
                // Constant variables ignore every write, including those that arrive through Parse
                // or DisplayValue.
                if (Constant)
                    return;

                // Events fire only when the text really changes; writing the same string again
                // raises nothing.
                bool bSignal = false;
                String display = null;
                if (sValue != value)
                {
                    bSignal = true;
                    // The old display, compared below with the new one.
                    display = DisplayValue;
                }
                sValue = value; 
                if (bSignal) {
                    if (ValueChanged != null)
                    {
                        // ValueChanged is raised before the PropertyChanged notifications for
                        // Value and DisplayValue.
                        ValueChanged(this, new EventArgs());
                    }
                    NotifyPropertyChanged("Value");
                    // Example: a BOOL going from "1" to "2" raises Value but not DisplayValue,
                    // since both read TRUE. Reading DisplayValue here also refreshes Valid as a
                    // side effect.
                    if (display != DisplayValue)
                    {
                        NotifyPropertyChanged("DisplayValue");
                    }
                }
            }
        }
        /// <summary>
        /// Converts with the invariant culture, in which values are stored. A non-convertible or
        /// null value throws, for example FormatException or InvalidCastException.
        /// </summary>
        public T ValueAs<T>()
        {
            return (T)Convert.ChangeType(sValue, typeof(T), CultureInfo.InvariantCulture);
        }
        public String ShortName
        {
            // Last dot-separated segment of Name, e.g. "PRG.Counter" gives "Counter"; Name must
            // not be null.
            get { var chunks = Name.Split('.'); return chunks[chunks.Length - 1]; }
        }
        public String DisplayValue
        {
            get { return DisplayValueAs(DisplayFormat); }
            // Null is treated as empty text; the write goes through Parse, so it is converted by
            // type and ignored on a Constant variable.
            set { if (value == null) value = String.Empty; Parse(value); }
        }

        /// <summary>
        /// The hex, binary and Bool formats leave Valid as it is; the default path sets Valid from
        /// whether the text fits the type. Any exception escaping the switch yields an empty string
        /// with Valid false.
        /// </summary>
        public String DisplayValueAs(ProcDCP.DisplayFormats format)
        {
            try
            {
                switch (format)
                {
                    case ProcDCP.DisplayFormats.SymbolicFormat:
                        return DisplayWithBase(16);
                    case ProcDCP.DisplayFormats.Binary:
                        return DisplayWithBase(2);
                    case ProcDCP.DisplayFormats.Bool:
                        return DisplayAsBool();
                    default:
                        Valid = true;
                        switch ((ProcDCP.CPTypes)Type)
                        {

                            // Any integer other than zero reads as TRUE, e.g. "5"; empty or
                            // non-numeric text is invalid and shows nothing.
                            case ProcDCP.CPTypes.BOOL:
                                if (String.IsNullOrEmpty(Value)) { Valid = false; return String.Empty; }
                                int intBool;
                                Valid = int.TryParse(Value, out intBool);
                                if (Valid)
                                {
                                    return (intBool != 0) ? "TRUE" : "FALSE";
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            case ProcDCP.CPTypes.TIME_OF_DAY:
                                uint sTime;
                                Valid = UInt32.TryParse(Value, out sTime);
                                if (Valid)
                                {
                                    // GetBytes uses the machine byte order, which on little-endian
                                    // hardware puts the lowest byte first: byte 3 is taken as
                                    // hours, 2 as minutes, 1 as seconds and 0 as milliseconds.
                                    // Example: 203292672 is 0x0C1E0000 and shows 12:30:00.
                                    byte[] bTime = BitConverter.GetBytes(sTime);
                                    try
                                    {
                                        DateTime time = new DateTime(1, 1, 1, bTime[3], bTime[2], bTime[1], bTime[0]);
                                        Valid = true;
                                        return time.ToString("HH:mm:ss");
                                    }
                                    catch
                                    {
                                        Valid = false;
                                        // Out-of-range fields make DateTime throw; the raw fields
                                        // are still shown, e.g. an hours byte of 25 gives
                                        // "25:00:00", but Valid is false.
                                        return String.Format("{0:d2}:{1:d2}:{2:d2}", bTime[3], bTime[2], bTime[1]);
                                    }
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            case ProcDCP.CPTypes.TIME:
                                uint sLTime;
                                Valid = UInt32.TryParse(Value, out sLTime);
                                if (Valid)
                                {
                                    // TIME is shown as the bare stored number, with no unit
                                    // conversion.
                                    return String.Format("{0}", sLTime);
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            case ProcDCP.CPTypes.DATE:
                                uint sDate;
                                Valid = UInt32.TryParse(Value, out sDate);
                                if (Valid)
                                {
                                    // Bytes 3 and 2 form the year as high and low byte, byte 1 is
                                    // the month and byte 0 the day.
                                    byte[] bDate = BitConverter.GetBytes(sDate);
                                    try
                                    {
                                        DateTime date = new DateTime((bDate[3] * 256 + bDate[2]), bDate[1], bDate[0]);
                                        Valid = true;
                                        return date.ToString("yyyy-MM-dd");
                                    }
                                    catch
                                    {
                                        Valid = false;
                                        // Fields DateTime rejects, such as month 0, are printed
                                        // raw so they stay visible, and the value is flagged
                                        // invalid.
                                        return String.Format("{0:d4}-{1:d2}-{2:d2}", bDate[3] * 256 + bDate[2], bDate[1], bDate[0]);
                                    }
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            case ProcDCP.CPTypes.DATE_AND_TIME:
                                ulong sDat;
                                Valid = UInt64.TryParse(Value, out sDat);
                                if (Valid)
                                {
                                    // Eight bytes: 7 and 6 make the year, then month, day, hour,
                                    // minute and second, with byte 0 passed as milliseconds; the
                                    // raw fallback below leaves byte 0 out.
                                    byte[] bTime = BitConverter.GetBytes(sDat);
                                    try
                                    {
                                        DateTime dateTime = new DateTime(bTime[7] * 256 + bTime[6], bTime[5], bTime[4], bTime[3], bTime[2], bTime[1], bTime[0]);
                                        Valid = true;
                                        return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
                                    }
                                    catch
                                    {
                                        Valid = false;
                                        return String.Format("{0:d4}-{1:d2}-{2:d2} {3:d2}:{4:d2}:{5:d2}", bTime[7] * 256 + bTime[6], bTime[5], bTime[4], bTime[3], bTime[2], bTime[1], bTime[0]);
                                    }
                                }
                                else
                                {
                                    return String.Empty;
                                }
                            case ProcDCP.CPTypes.FixedPoint:
                                int fixedP;
                                // The text holds thousandths as an integer; if it does not parse,
                                // fixedP stays 0 and shows 0.000.
                                int.TryParse(Value, out fixedP);
                                System.Text.StringBuilder sb = new System.Text.StringBuilder(fixedP.ToString());
                                // Pads to at least four digits so one integer digit and three
                                // decimals exist; negatives pad after the sign. Examples: 1234
                                // gives 1.234, 5 gives 0.005, -5 gives -0.005.
                                if (fixedP >= 0)
                                {
                                    while (sb.Length < 4)
                                    {
                                        sb.Insert(0, '0');
                                    }
                                }
                                else
                                {
                                    while (sb.Length < 5)
                                    {
                                        sb.Insert(1, '0');
                                    }
                                }
                                sb.Insert(sb.Length - 3, '.');
                                Valid = true;
                                return sb.ToString();
                            case ProcDCP.CPTypes.REAL:
                            case ProcDCP.CPTypes.LREAL:
                                // The stored text is returned unchanged; only the literal NaN
                                // marks it invalid.
                                if (Value == "NaN") Valid = false;
                                return Value;
                            case ProcDCP.CPTypes.Undefined:
                                // With no value yet, shows TypeName, which holds the stored type
                                // text for types that parsed to Undefined.
                                if (String.IsNullOrEmpty(Value)) return TypeName;
                                return Value;
                            case ProcDCP.CPTypes.SINT:
                                return Value;
                            default:
                                Valid = true;
                                return Value;
                        }
                }
            }
            catch { Valid = false; return String.Empty; }
        }

        /// <summary>
        /// Any nonzero integer in long range is TRUE; unparsable text yields an empty string and
        /// leaves Valid alone.
        /// </summary>
        private String DisplayAsBool()
        {
            try
            {
                return (long.Parse(Value) != 0) ? "TRUE" : "FALSE";
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Parses the text into bytes by type, then reads back as many bytes as Type.SizeOf
        /// reports, as unsigned, so negatives print in two's complement; e.g. SHORT "-1" read as
        /// two bytes gives 16#ffff. Output is the radix, '#' and lowercase digits; types not
        /// listed, and any failure, give radix#ERROR.
        /// </summary>
        private String DisplayWithBase(int radix)
        {
            String retval = String.Empty;
            byte[] bValue = null;
            try
            {
                switch ((ProcDCP.CPTypes)Type)
                {
                    case ProcDCP.CPTypes.BOOL:
                    case ProcDCP.CPTypes.BYTE:
                    case ProcDCP.CPTypes.BIT:
                        // One-byte types are widened to Int16 so two bytes exist; a size of 1 uses
                        // only the low one.
                        bValue = BitConverter.GetBytes((Int16)byte.Parse(Value));
                        break;
                    case ProcDCP.CPTypes.SINT:
                    case ProcDCP.CPTypes.SHORT:
                        bValue = BitConverter.GetBytes( Int16.Parse( Value ) );
                        break;
                    case ProcDCP.CPTypes.WORD:
                        bValue = BitConverter.GetBytes(UInt16.Parse(Value));
                        break;
                    case ProcDCP.CPTypes.USINT:
                        bValue = BitConverter.GetBytes(UInt16.Parse(Value));
                        break;
                    case ProcDCP.CPTypes.REAL:
                        bValue = BitConverter.GetBytes(float.Parse(Value, NumberFormatInfo.InvariantInfo));
                        break;
                    case ProcDCP.CPTypes.INT:
                        bValue = BitConverter.GetBytes(Int32.Parse(Value));
                        break;
                    case ProcDCP.CPTypes.TIME:
                    case ProcDCP.CPTypes.DATE:
                    case ProcDCP.CPTypes.TIME_OF_DAY:
                    case ProcDCP.CPTypes.DWORD:
                        bValue = BitConverter.GetBytes(UInt32.Parse(Value));
                        break;
                    default:
                        return String.Format("{0}#ERROR", radix);
                }

                // A size larger than the parsed byte array makes BitConverter throw, which the
                // catch turns into radix#ERROR.
                int iSizeOf = Type.SizeOf();
                switch (iSizeOf)
                {
                    case 1:
                        retval = Convert.ToString(bValue[0], radix);
                        break;
                    case 2:
                        retval = Convert.ToString(BitConverter.ToUInt16(bValue, 0), radix);
                        break;
                    case 4:
                        // Cast to long so values above Int32.MaxValue stay positive in the digit
                        // string.
                        retval = Convert.ToString((long)BitConverter.ToUInt32(bValue, 0), radix);
                        break;
                    case 8:
                        // Writes the digits of the first four bytes, then those of the next four,
                        // each without padding.
                        UInt32 p1 = BitConverter.ToUInt32(bValue, 0);
                        UInt32 p2 = BitConverter.ToUInt32(bValue, 4);
                        retval = String.Format("{0}{1}", Convert.ToString((long)p1, radix), Convert.ToString((long)p2, radix));
                        break;
                    default:
                        throw (new FormatException());
                }
            }
            catch
            {
                return String.Format("{0}#ERROR", radix);
            }
            return String.Format("{0}#{1}", radix, retval);
        }
        /// <summary>
        /// Converts user text into the stored form of Type and writes it through Value; Constant
        /// variables are skipped. For the typed cases, text that does not parse leaves Value
        /// unchanged, except FixedPoint, which throws FormatException; types without a case store
        /// the text as given.
        /// </summary>
        public void Parse( String s )
        {
            if (Constant)
                return;
            // Commas become dots before any case runs, so a decimal comma such as 1,5 is accepted.
            s = s.Replace( ",", "." );

            switch ( ( ProcDCP.CPTypes )Type )
            {
                case ProcDCP.CPTypes.BOOL:
                    byte x;
                    if ( byte.TryParse( s, out x ) )
                    {
                        // Any nonzero byte is stored as "1", e.g. "7"; TRUE and FALSE match in any
                        // letter case, and other text is ignored.
                        if ( x == 0 )
                            Value = "0";
                        else
                            Value = "1";
                    }
                    else
                    {
                        if ( s.ToUpper() == "TRUE" )
                            Value = "1";
                        else if ( s.ToUpper() == "FALSE" )
                            Value = "0";
                    }
                    break;

                case ProcDCP.CPTypes.TIME_OF_DAY:
                    CPDev.STComp05.LocationList loc = new CPDev.STComp05.LocationList();
                    loc.Clear();
                    int ret;
                    // On success the parsed number is stored and the method returns at once; on
                    // failure Value stays as it was.
                    if ( CPDev.STComp05.STUtils.TryParseTime_Of_Day( s, loc, -1, out ret ) )
                    {
                        Value = ret.ToString();
                        return;
                    }
                    Valid = true;
                    break;
                case ProcDCP.CPTypes.DATE:
                    CPDev.STComp05.LocationList loc1 = new CPDev.STComp05.LocationList();
                    loc1.Clear();
                    int ret1;
                    if ( CPDev.STComp05.STUtils.TryParseDate( s, loc1, -1, out ret1 ) )
                    {
                        Value = ret1.ToString();
                        return;
                    }
                    Valid = true;
                    break;
                case ProcDCP.CPTypes.DATE_AND_TIME:
                    CPDev.STComp05.LocationList loc2 = new CPDev.STComp05.LocationList();
                    loc2.Clear();
                    long ret2;
                    // The space that DisplayValueAs puts between date and time is turned into '-'
                    // before parsing.
                    if ( CPDev.STComp05.STUtils.TryParseDate_And_Time( s.Replace( ' ', '-' ), loc2, -1, out ret2 ) )
                    {
                        Value = ret2.ToString();
                        return;
                    }
                    Valid = true;
                    break;
                case ProcDCP.CPTypes.FixedPoint:
                    // Builds an integer of thousandths digit by digit. Example: "1.5" collects 15
                    // with one fractional digit and is scaled twice to 1500; "-2" gives -2000 and
                    // "1_000" gives 1000000.
                    Int64 fixedPoint = 0;
                    char[] cList = s.ToCharArray();
                    int frac = 0;
                    const int decBase = 10;
                    Boolean fracBase = false;
                    Boolean negativ = false;
                    for ( int i = 0; i < cList.Length; i++ )
                    {
                        char c = cList[i];
                        // A sign is accepted only as the first character; anywhere else it throws.
                        if ( ( c == '+' ) || ( c == '-' ) )
                        {
                            if ( i == 0 )
                            {
                                if ( c == '-' )
                                    negativ = true;
                            }
                            else throw ( new FormatException() );
                        }
                        else if ( ( c >= '0' ) && ( c <= '9' ) )
                        {
                            fixedPoint *= decBase;
                            fixedPoint += Convert.ToInt64( c ) - 48;
                            if ( fracBase == true )
                                frac++;
                            // More than three digits after the point cannot be held in
                            // thousandths, so FormatException is thrown.
                            if ( frac > 3 )
                                throw ( new FormatException() );
                        }
                        else if ( c == '.' )
                        {
                            fracBase = true;
                        }
                        else if ( c == '_' )
                        {
                            continue;
                        }
                        else throw ( new FormatException() );
                    }
                    if ( negativ == true )
                        fixedPoint = -fixedPoint;
                    // Scales up until exactly three fractional digits are implied, e.g. 15 with
                    // one decimal becomes 1500.
                    while ( frac < 3 )
                    {
                        fixedPoint *= decBase;
                        frac++;
                    }
                    Value = fixedPoint.ToString();
                    break;

                case ProcDCP.CPTypes.TIME:
                    CPDev.STComp05.LocationList loc3 = new CPDev.STComp05.LocationList();
                    loc3.Clear();
                    long ret3;
                    if ( CPDev.STComp05.STUtils.TryParseTime( s, loc3, -1, out ret3 ) )
                    {
                        Value = ret3.ToString();
                        return;
                    }
                    Valid = true;
                    break;

                case ProcDCP.CPTypes.BYTE:
                case ProcDCP.CPTypes.SINT:
                case ProcDCP.CPTypes.USINT:
                    int b;
                    if ( CPDev.STComp05.STParser.ParseIntST( s, out b ) )
                    {
                        // Values from 256 to the power of the type size up are dropped, and Value
                        // stays as it was.
                        if ( b < Math.Pow( 256.0, Type.SizeOf() ) )
                        {
                            Value = b.ToString();
                        }
                        break;
                    }
                    break;
                case ProcDCP.CPTypes.DINT:
                case ProcDCP.CPTypes.UINT:
                case ProcDCP.CPTypes.UDINT:
                    long l;
                    // Same upper limit as the byte-sized types above, with 256 raised to this
                    // type's size as the bound.
                    if ( CPDev.STComp05.STParser.ParseLInt( s, out l, null ) )
                    {
                        if ( l < Math.Pow( 256.0, Type.SizeOf() ) )
                        {
                            Value = l.ToString();
                        }
                        break;
                    }
                    break;
                case ProcDCP.CPTypes.REAL:
                case ProcDCP.CPTypes.LREAL:
                    double d;
                    if ( CPDev.STComp05.STParser.ParseFloat( s, out d, null ) )
                    {
                        // Stored with the invariant culture, the same culture ValueAs and the REAL
                        // display use to read it back.
                        Value = d.ToString( NumberFormatInfo.InvariantInfo );
                        break;
                    }
                    break;
                default:
                    // Types without a case keep the text, with commas already replaced, as their
                    // value.
                    Value = s;
                    break;
            }

        }
        /// <summary>
        /// nName must not be null, since ShortName splits it to form the default DisplayName. The
        /// type goes straight into the field, so no Type notification is raised.
        /// </summary>
        public Variable(String nName, ProcDCP.CPType nType, UInt32 nAddr)
            : this()
        {
            Name = nName;
            DisplayName = ShortName;
            Address = nAddr;
            eType = nType;
            ArraySize = 0;
            Active = false;
            Constant = false;
            Valid = true;
            Hidden = false;
        }
        /// <summary>
        /// When the type text parses to Undefined, the text itself is kept so TypeName still
        /// reports it.
        /// </summary>
        public Variable(String nName, String sType, UInt32 nAddr)
            : this(nName, ProcDCP.CPType.Parse(sType), nAddr)
        {
            if (Type == ProcDCP.CPTypes.Undefined)
            {
                complexType = sType;
            }
        }
        public Variable( String nName, ProcDCP.CPType nType, UInt32 nAddr, VMTask task )
            : this( nName, nType, nAddr )
        {
            Task = task;
        }
        public Variable()
        {
            ParentOffset = 0;
        }

        private bool bActive;
        public bool Active
        { 
            get { return bActive;} 
            set {
                bActive = value;
            }
        }

        private bool bHidden;
        public bool Hidden
        {
            get { return bHidden;}
            set
            {
                bHidden = value;
            }
        }

        #region Class Variable Methods
        /// <summary>
        /// Matches on name, type and address only; values and flags are not compared. v must not be
        /// null.
        /// </summary>
        public bool IsEqual(Variable v)
        {
            if (v.Name != Name)
                return false;
            if (v.Type != Type)
                return false;
            if (v.Address != Address)
                return false;
            return true;
        }
        #endregion Class Variable Methods
        
        #region ContextMenu Support
        public Variable Myself
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Starts at Default, which DisplayValueAs handles by type rather than by a fixed radix.
        /// </summary>
        ProcDCP.DisplayFormats displayFormat = ProcDCP.DisplayFormats.Default;
        public ProcDCP.DisplayFormats DisplayFormat
        {
            get { return displayFormat;}
            set { displayFormat = value;}
        }

        /// <summary>
        /// Each call builds a new menu and hooks this variable's click handler to it.
        /// </summary>
        public ContextMenuStrip DisplayFormatMenu()
        {
            return DisplayFormatMenu(DisplayFormat);
        }
        public ContextMenuStrip DisplayFormatMenu(ProcDCP.DisplayFormats currentFormat)
        {
            ContextMenuStrip retval = new ContextMenuStrip();
            // One item per format the type allows, labelled with the enum name so the click
            // handler can parse it back.
            foreach (ProcDCP.DisplayFormats fmt in ProcDCP.CPTypeDisplayFormats.GetDisplayFormats(Type))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Enum.GetName(typeof(ProcDCP.DisplayFormats), fmt));
                if (currentFormat == fmt)
                    item.Checked = true;
                retval.Items.Add(item);
            }
            retval.ItemClicked += new ToolStripItemClickedEventHandler(contextMenu_ItemClicked);
            return retval;
        }

        void contextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                ProcDCP.DisplayFormats oldFormat = DisplayFormat;
                // Item text that is not a DisplayFormats name throws here, and the catch leaves
                // the format unchanged.
                DisplayFormat = (ProcDCP.DisplayFormats)Enum.Parse(typeof(ProcDCP.DisplayFormats), e.ClickedItem.Text);

                // Raises a change for Value, not for DisplayFormat, so bound views redraw the
                // value in the new format.
                NotifyPropertyChanged("Value");
            }
            catch
            {
            }
        }
        #endregion
    }

    public class VariableArray: Variable
    {
        public List<ArrayDimensions> Dimensions = new List<ArrayDimensions>();
        public String BaseType { get; set; }
        /// <summary>
        /// Hides rather than overrides the base property, so it applies only when the object is
        /// typed as VariableArray; through a Variable reference the base DisplayName is read.
        /// </summary>
        public new String DisplayName
        {
            get
            {
                // Example: Name A with BaseType set and dimensions 0..9 and 1..3 gives
                // "A[0..9][1..3]". Without BaseType the plain Name is used, not the base
                // DisplayName.
                if (!String.IsNullOrEmpty(BaseType))
                {
                    String retval = Name;
                    foreach (ArrayDimensions dim in Dimensions)
                    {
                        retval += String.Format("[{0}..{1}]", dim.LoBound, dim.UpBound);
                    }
                    return retval;
                }
                return Name;
            }
        }
    }

    public class VariableStructArray: VariableArray
    {
        public VariableStruct BaseStruct { get; set; }
    }

    public class ArrayDimensions
    {
        public Int32 LoBound { get; set; }
        public Int32 UpBound { get; set; }
        public Int32 Size
        {
            get
            {
                // Number of elements: [0..9] gives 10.
                return UpBound - LoBound + 1;
            }
        }
    }

    public class VariableStruct : Variable
    {
        public Int32 Size { get; set; }
        public List<Variable> Members { get; set; }
        public VariableStruct()
        {
            // Members is its own list, separate from the inherited SubMembers that AddMember
            // fills.
            Members = new List<Variable>();
        }
    }

    public static class VariableExtensions
    {
        /// <summary>
        /// Same menu as Variable.DisplayFormatMenu but for a ProcDCP.Variable, whose Type text is
        /// parsed to find the allowed formats.
        /// </summary>
        public static ContextMenuStrip DisplayFormatMenu(this ProcDCP.Variable var)
        {
            return DisplayFormatMenu(var, var.DisplayFormat);
        }
        public static ContextMenuStrip DisplayFormatMenu(ProcDCP.Variable var, ProcDCP.DisplayFormats currentFormat)
        {
            ContextMenuStrip retval = new ContextMenuStrip();
            foreach (ProcDCP.DisplayFormats fmt in ProcDCP.CPTypeDisplayFormats.GetDisplayFormats(ProcDCP.CPType.Parse(var.Type)))
            {
                ToolStripMenuItem item = new ToolStripMenuItem(Enum.GetName(typeof(ProcDCP.DisplayFormats), fmt));
                if (currentFormat == fmt)
                    item.Checked = true;
                retval.Items.Add(item);
            }
            // The handler captures var and sets its DisplayFormat; unlike the Variable version it
            // raises no notification, and unknown item text is ignored.
            retval.ItemClicked += new ToolStripItemClickedEventHandler(
                (object o, ToolStripItemClickedEventArgs e) =>
                {
                    try
                    {
                        ProcDCP.DisplayFormats oldFormat = var.DisplayFormat;
                        var.DisplayFormat = (ProcDCP.DisplayFormats)Enum.Parse(typeof(ProcDCP.DisplayFormats), e.ClickedItem.Text);
                    }
                    catch
                    {
                    }
                }
            );
            return retval;
        }
    }
}

/*
 * Converts between a variable's text Value and a simulator target's typed memory accessors.
 * SetData parses the text according to the variable's type code and writes it with the setter of
 * matching width. The two GetData overloads, one for each variable class, read with the matching
 * getter and turn the value back into text. Signed integer types travel through the unsigned
 * accessors as two's-complement bit patterns and are cast back on reading. Each method catches any
 * exception in its try block and reports it, like an unlisted type, as false.
 */
using ProcDCP;
using System;
using System.Globalization;

namespace CPSim
{
    public static class ICPSim_TargetExtension
    {
        /// <summary>
        /// Writes v.Value into target memory as the type given by v.Type and returns true. It
        /// returns false for an unlisted type or when parsing or the write throws: for example
        /// "300" for a byte type, or "true" for bool, which Byte.Parse rejects. On false, the task
        /// switch made at the start is not undone.
        /// </summary>
        public static bool SetData(this CPDev.Public.ICPSim_Target vmtarget, Variable v)
        {
            try
            {
                // Only SetData selects the task. Neither GetData overload does, so reads depend on
                // whichever task is selected at that point.
                if (v.Task != null)
                    vmtarget.SelectTask(v.Task.ID);
                switch ((CPTypes)v.Type)
                {
                    case CPTypes.bool_type:
                    case CPTypes.usint_type:
                    case CPTypes.byte_type:
                        vmtarget.SetDataByte(v.Address, Byte.Parse(v.Value));
                        break;
                    case CPTypes.sint_type:
                        // Signed values pass through as their bit pattern: sint "-1" is written as
                        // byte 0xFF and int "-2" as word 0xFFFE. GetData casts them back.
                        vmtarget.SetDataByte(v.Address, (Byte)SByte.Parse(v.Value));
                        break;
                    case CPTypes.int_type:
                        vmtarget.SetDataWord(v.Address, (ushort)Int16.Parse(v.Value));
                        break;
                    case CPTypes.uint_type:
                    case CPTypes.word_type:
                        vmtarget.SetDataWord(v.Address, UInt16.Parse(v.Value));
                        break;
                    case CPTypes.udint_type:
                    case CPTypes.dword_type:
                    case CPTypes.uround_type:
                    // These types are parsed as unsigned 32-bit values, so negative text fails and
                    // returns false, unlike timeofday and dint below.
                    case CPTypes.time_type:
                    case CPTypes.utime_type:
                        vmtarget.SetDataDWord(v.Address, UInt32.Parse(v.Value));
                        break;
                    case CPTypes.timeofday_type:
                    case CPTypes.dint_type:
                        vmtarget.SetDataDWord(v.Address, (UInt32)Int32.Parse(v.Value));
                        break;
                    case CPTypes.ulwrd_type:
                    case CPTypes.utod_type:
                    case CPTypes.udate_type:
                        vmtarget.SetDataLWord(v.Address, UInt64.Parse(v.Value));
                        break;
                    case CPTypes.date_type:
                        // Negative values are stored in two's complement over all 64 bits;
                        // GetData reads them back as Int64.
                        vmtarget.SetDataLWord(v.Address, (UInt64)Int64.Parse(v.Value));
                        break;

                    // Reals are parsed with invariant info, so the decimal separator is "."
                    // whatever the current culture. The integer cases above use the current
                    // culture.
                    case CPTypes.real_type:
                        vmtarget.SetDataReal(v.Address,
                            float.Parse(v.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                        break;
                    case CPTypes.lreal_type:
                        vmtarget.SetDataLReal(v.Address,
                            double.Parse(v.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                        break;
                    case CPTypes.ansistring_type:
                    case CPTypes.wstring_type:
                        vmtarget.SetDataString(v.Address, v.Value);
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the target at v.Address as the type in v.Type, stores the text in v.Value and
        /// returns true. On an unlisted type or any exception it returns false and v.Value keeps
        /// its old text, because each assignment happens only after the read succeeds.
        /// </summary>
        public static bool GetData(this CPDev.Public.ICPSim_Target vmtarget, Variable v)
        {
            // A newly created NumberFormatInfo has culture-independent settings with "." as the
            // decimal separator, so real text matches what SetData parses back with invariant
            // info.
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalDigits = 6;
            try
            {
                switch ((CPTypes)v.Type)
                {
                    case CPTypes.bool_type:
                    case CPTypes.usint_type:
                    case CPTypes.byte_type:
                        v.Value = vmtarget.GetDataByte(v.Address).ToString();
                        break;
                    case CPTypes.sint_type:
                        // Reinterprets the stored bits as signed, so byte 0xFF reads as "-1",
                        // which inverts SetData's cast.
                        v.Value = ((sbyte)vmtarget.GetDataByte(v.Address)).ToString();
                        break;
                    case CPTypes.int_type:
                        Int16 valInt = (Int16)vmtarget.GetDataWord(v.Address);
                        v.Value = valInt.ToString();
                        break;
                    case CPTypes.uint_type:
                    case CPTypes.word_type:
                        v.Value = vmtarget.GetDataWord(v.Address).ToString();
                        break;
                    case CPTypes.udint_type:
                    case CPTypes.dword_type:
                    case CPTypes.uround_type:
                    case CPTypes.time_type:
                    case CPTypes.utime_type:
                        v.Value = vmtarget.GetDataDWord(v.Address).ToString();
                        break;
                    case CPTypes.timeofday_type:
                    case CPTypes.dint_type:
                        v.Value = ((Int32)vmtarget.GetDataDWord(v.Address)).ToString();
                        break;
                    case CPTypes.ulwrd_type:
                    case CPTypes.utod_type:
                    case CPTypes.udate_type:
                        v.Value = vmtarget.GetDataLWord(v.Address).ToString();
                        break;
                    case CPTypes.date_type:
                        v.Value = ((Int64)vmtarget.GetDataLWord(v.Address)).ToString();
                        break;
                    case CPTypes.real_type:
                        v.Value = vmtarget.GetDataReal(v.Address).ToString(nfi);
                        break;
                    case CPTypes.lreal_type:
                        v.Value = vmtarget.GetDataLReal(v.Address).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        break;
                    case CPTypes.ansistring_type:
                    case CPTypes.wstring_type:
                        v.Value = vmtarget.GetDataString(v.Address);
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same conversions as the other overload to a ProcDCP.Variable whose type is
        /// text. CPType.Parse turns that text into a type code, and any exception from that parse
        /// also ends in false.
        /// </summary>
        public static bool GetData(this CPDev.Public.ICPSim_Target vmtarget, ProcDCP.Variable v)
        {
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalDigits = 6;
            try
            {
                // Variables marked "string type" are read as strings before the type text is
                // parsed, so their Type need not be a parsable name.
                if (v.TypeStatus == "string type")
                {
                    v.Value = vmtarget.GetDataString(v.Address);
                    return true;
                }
                switch ((CPTypes)(CPType.Parse(v.Type)))
                {
                    case CPTypes.bool_type:
                    case CPTypes.usint_type:
                    case CPTypes.byte_type:
                        v.Value = vmtarget.GetDataByte(v.Address).ToString();
                        break;
                    case CPTypes.sint_type:
                        v.Value = ((sbyte)vmtarget.GetDataByte(v.Address)).ToString();
                        break;
                    case CPTypes.int_type:
                        Int16 valInt = (Int16)vmtarget.GetDataWord(v.Address);
                        v.Value = valInt.ToString();
                        break;
                    case CPTypes.uint_type:
                    case CPTypes.word_type:
                        v.Value = vmtarget.GetDataWord(v.Address).ToString();
                        break;
                    case CPTypes.udint_type:
                    case CPTypes.dword_type:
                    case CPTypes.uround_type:
                    case CPTypes.time_type:
                    case CPTypes.utime_type:
                        v.Value = vmtarget.GetDataDWord(v.Address).ToString();
                        break;
                    case CPTypes.timeofday_type:
                    case CPTypes.dint_type:
                        v.Value = ((Int32)vmtarget.GetDataDWord(v.Address)).ToString();
                        break;
                    case CPTypes.ulwrd_type:
                    case CPTypes.utod_type:
                    case CPTypes.udate_type:
                        v.Value = vmtarget.GetDataLWord(v.Address).ToString();
                        break;
                    case CPTypes.date_type:
                        v.Value = ((Int64)vmtarget.GetDataLWord(v.Address)).ToString();
                        break;
                    case CPTypes.real_type:
                        v.Value = vmtarget.GetDataReal(v.Address).ToString(nfi);
                        break;
                    case CPTypes.lreal_type:
                        v.Value = vmtarget.GetDataLReal(v.Address).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        break;
                    case CPTypes.ansistring_type:
                    case CPTypes.wstring_type:
                        v.Value = vmtarget.GetDataString(v.Address);
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text;

namespace CPDev.STComp05
{
    /// <summary>
    /// A named item known to the compiler: a type, a variable or a function.
    /// </summary>
    public abstract class STIdent
    {
        public string Nazwa;
    }

    public enum AllocStatus
    {
        NOT_ALLOCATED,
        ALLOCATED
    }

    /// <summary>
    /// A type; fAllocSize is its size in bytes when fAllocated is ALLOCATED.
    /// </summary>
    public class STAbstractType : STIdent
    {
        public AllocStatus fAllocated = AllocStatus.NOT_ALLOCATED;
        public int fAllocSize;
    }

    public static class CPD_Objs
    {
        [Flags]
        public enum VisibilityAttrs
        {
            None = 0,
            Parameter = 1,
            LabelCode = 2,
            LabelCodeOfsReverted = 4,
            LabelData = 8,
            LabelDataOfsReverted = 16,
            ImmediateValue = 32,
            ImmediateAnyType = 64
        }

        /// <summary>
        /// True when any bit of mask is set in attrs.
        /// </summary>
        public static bool HasBitSet(VisibilityAttrs attrs, VisibilityAttrs mask)
        {
            return (attrs & mask) != 0;
        }
    }

    /// <summary>
    /// Where a variable lives; OffsetVaue is its offset in the data memory.
    /// </summary>
    public class STVarLocale
    {
        public int OffsetVaue;
    }

    public class STVariable : STIdent
    {
        public string VarTypeAsString;
        public CPD_Objs.VisibilityAttrs VarVisibility;
        public STVarLocale fMemLocale;
    }

    public enum STTypeCat
    {
        FunctionObject,
        VmSystem
    }

    /// <summary>
    /// A function of the VM specification. Parameters are placed by their 1-based "no" into the
    /// slots made by SetParameterCapacity; ReorderParameters then drops the unused slots.
    /// </summary>
    public abstract class STFunction : STIdent
    {
        public string UserComment;
        public string ReturnTypeAsString;
        // Instruction code; a '*' stands for the part that varies, such as an argument count.
        public string BuildInVMCode;
        private List<STVariable> parameters = new List<STVariable>();

        public abstract STTypeCat TypeCat { get; }

        public virtual bool MulitArg
        {
            get { return false; }
        }

        public void SetParameterCapacity(int count)
        {
            parameters = new List<STVariable>(new STVariable[count]);
        }

        /// <summary>
        /// Fails for a "no" that is not a number from 1 to the capacity, or whose slot is taken.
        /// </summary>
        public bool SetParameterRef(string no, STVariable parameter)
        {
            int index;
            if (!int.TryParse(no, out index) || index < 1 || index > parameters.Count || parameters[index - 1] != null)
            {
                return false;
            }
            parameters[index - 1] = parameter;
            return true;
        }

        public void ReorderParameters()
        {
            parameters.RemoveAll(p => p == null);
        }

        /// <summary>
        /// Returns null for an index with no parameter.
        /// </summary>
        public STVariable GetParameter(int index)
        {
            if (index < 0 || index >= parameters.Count)
            {
                return null;
            }
            return parameters[index];
        }

        public int GetParametersCount()
        {
            return parameters.Count;
        }

        /// <summary>
        /// Gives for example "ADD(IN0:INT, IN1:INT, ...)"; the dots mark a multi-argument function.
        /// </summary>
        public string CreateFunctionSignature()
        {
            StringBuilder sb = new StringBuilder(Nazwa).Append('(');
            for (int i = 0; i < parameters.Count; i++)
            {
                if (i > 0)
                {
                    sb.Append(", ");
                }
                sb.AppendFormat("{0}:{1}", parameters[i].Nazwa, parameters[i].VarTypeAsString);
            }
            if (MulitArg)
            {
                sb.Append(parameters.Count > 0 ? ", ..." : "...");
            }
            return sb.Append(')').ToString();
        }
    }

    public class STBuildInFunc : STFunction
    {
        public bool fMultiArg;

        public override STTypeCat TypeCat
        {
            get { return STTypeCat.FunctionObject; }
        }

        public override bool MulitArg
        {
            get { return fMultiArg; }
        }
    }

    public class STVMSysProc : STFunction
    {
        public override STTypeCat TypeCat
        {
            get { return STTypeCat.VmSystem; }
        }
    }

    /// <summary>
    /// The global scope: types by name, and functions grouped in namespaces. Names are compared
    /// ignoring case.
    /// </summary>
    public class IdentRoot
    {
        private Dictionary<string, STAbstractType> types = new Dictionary<string, STAbstractType>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, List<STFunction>> namespaces = new Dictionary<string, List<STFunction>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Returns false when the name is already taken.
        /// </summary>
        public bool RegisterType(STAbstractType type)
        {
            if (types.ContainsKey(type.Nazwa))
            {
                return false;
            }
            types.Add(type.Nazwa, type);
            return true;
        }

        /// <summary>
        /// Finds a type by name; depth is 0 for the global scope and -1 with null when not found.
        /// </summary>
        public STIdent QueryGlobalNameType(string name, out int depth)
        {
            STAbstractType type;
            if (name != null && types.TryGetValue(name, out type))
            {
                depth = 0;
                return type;
            }
            depth = -1;
            return null;
        }

        /// <summary>
        /// Adds the function to the namespace unless that namespace already holds one of the same
        /// name; then gives an error text and the function found, and returns false. Only normal
        /// execution is a phase here, so mode does not change the outcome.
        /// </summary>
        public bool RegisterFunctionInNamespace(string ns, STFunction function, STParser.ParserArguments.CompilerPhaseMode mode, out string error, out STFunction found)
        {
            List<STFunction> list;
            if (!namespaces.TryGetValue(ns, out list))
            {
                list = new List<STFunction>();
                namespaces.Add(ns, list);
            }
            found = list.Find(f => string.Equals(f.Nazwa, function.Nazwa, StringComparison.OrdinalIgnoreCase));
            if (found != null)
            {
                error = string.Format("{0} is already defined in {1}", function.Nazwa, ns);
                return false;
            }
            list.Add(function);
            error = string.Empty;
            return true;
        }

        /// <summary>
        /// Functions of all namespaces whose code matches: a '*' in a function's code matches any
        /// text, so "0A*" matches "0A03".
        /// </summary>
        public List<STFunction> GetVMFunctionByCode(string code)
        {
            List<STFunction> found = new List<STFunction>();
            foreach (List<STFunction> list in namespaces.Values)
            {
                foreach (STFunction f in list)
                {
                    if (VMCodeMatches(f.BuildInVMCode, code ?? string.Empty))
                    {
                        found.Add(f);
                    }
                }
            }
            return found;
        }

        private static bool VMCodeMatches(string pattern, string code)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return false;
            }
            int star = pattern.IndexOf('*');
            if (star < 0)
            {
                return string.Equals(pattern, code, StringComparison.OrdinalIgnoreCase);
            }
            string head = pattern.Substring(0, star);
            string tail = pattern.Substring(star + 1);
            return code.Length >= head.Length + tail.Length
                && code.StartsWith(head, StringComparison.OrdinalIgnoreCase)
                && code.EndsWith(tail, StringComparison.OrdinalIgnoreCase);
        }
    }
}

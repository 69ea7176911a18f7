using System;
using System.Collections.Generic;

namespace ProcDCP
{
    /// <summary>
    /// A variable of a control project with its type held as text.
    /// </summary>
    public class Variable
    {
        public string Name { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// "string type" for strings.
        /// </summary>
        public string TypeStatus { get; set; }
        public uint Address { get; set; }
        public int Size { get; set; }
        public bool Active { get; set; }
        public bool Constant { get; set; }
        public bool Hidden { get; set; }
        public bool Valid { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public DisplayFormats DisplayFormat { get; set; }
        public List<Variable> SubMembers { get; set; }
    }
}

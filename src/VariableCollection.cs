/*
 * A dictionary of variables keyed by Name, with lookups that return null instead of throwing. Add
 * reports a duplicate name on standard error and returns false, Globals copies the top-level
 * entries into a new collection on each read, and FindByAddress scans the values in order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using CPDev;

namespace CPSim
{
    public class VariableCollection : Dictionary<string, Variable>
    {
        #region Add methods
        public bool Add(Variable v)
        {
            try
            {
                base.Add(v.Name, v);
                return true;
            }
            catch
            {
                Console.Error.Write(String.Format("A variable with the name {0} already exist !\n", v.Name));
                return false;
            }
        }
        #endregion

        #region Global/TopLevel Variables
        public VariableCollection Globals
        {
            get
            {
                VariableCollection retVal = new VariableCollection();
                foreach (Variable var in this.Values)
                {
                    // Fewer than three dot-separated parts: "X" and "PRG.X" are kept, "PRG.FB.X"
                    // is not.
                    if (var.Name.Split('.').Length < 3)
                    {
                        retVal.Add(var);
                    }
                }
                return retVal;
            }
        }
        #endregion

        #region FindBy Methods
        public Variable FindByName(String name)
        {
            if (ContainsKey(name)) return this[name];
            return null;
        }

        public Variable FindByAddress(UInt32 address)
        {
            foreach (Variable v in Values)
            {
                // Returns the first match in enumeration order.
                if (v.Address == address) return v;
            }
            return null;
        }
        #endregion
    }
}

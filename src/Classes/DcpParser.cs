/*
 * Reads a compiled project's .dcp XML and turns its global variable declarations into Variable
 * objects. GetVariables passes each TARGET/GLOBAL/VAR node to GetVariable, which looks up user
 * types among the TARGET/GLOBAL/TYPE nodes and builds an array, an array of structs or a struct.
 * GetStructType calls GetVariable again for each field, so nested fields get the same treatment.
 * GetVMSpecification separately returns the VMACH FILE_LOC text, or null when that node is absent.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace CPSim.Classes
{
    public static class DcpParser
    {
        /// <summary>
        /// Each call loads the file again; the list keeps document order.
        /// </summary>
        public static List<Variable> GetVariables(string pathToDcpFile)
        {
            List<Variable> vars = new List<Variable>();
            XmlDocument xmlDcp = new XmlDocument();

            xmlDcp.Load(pathToDcpFile);

            foreach (XmlNode node in xmlDcp.SelectNodes("//TARGET/GLOBAL/VAR"))
            {
                Variable variable = GetVariable(node);
                vars.Add(variable);
            }

            return vars;
        }

        public static string GetVMSpecification(string pathToDcpFile)
        {
            XmlDocument xmlDcp = new XmlDocument();
            
            xmlDcp.Load(pathToDcpFile);
            
            XmlNode node = xmlDcp.SelectSingleNode("//TARGET/VMACH/FILE_LOC");
            if (node != null)
            {
                return node.InnerText;
            }
            return null;
        }
        /// <summary>
        /// Builds one Variable, or an array or struct subtype, from a VAR or FIELD node; Name,
        /// TypeName and Address are filled in for every kind and Task is left null.
        /// </summary>
        public static Variable GetVariable(XmlNode variableNode)
        {
            Variable newVariable = new Variable();

            string type = variableNode.Attributes["Type"].Value;
            // The global types are searched when Type starts with "?" or PType lacks the "$"
            // prefix. Only a matching type whose Status is "array" or "struct type" changes the
            // result; anything else leaves a plain Variable.
            if (type.StartsWith("?") || !variableNode.Attributes["PType"].Value.StartsWith("$"))
            {
                XmlNode globalType = variableNode.OwnerDocument.SelectSingleNode(string.Format("//TARGET/GLOBAL/TYPE[@LName='{0}']", type));
                if (globalType != null)
                {
                    // Find what kind of type is it. We establish this bt checking the attribute "Status" of the node description in DCP file for custom types
                    XmlNode statusNode = globalType.Attributes["Status"];
                    if (statusNode != null)
                    {
                        switch (statusNode.Value)
                        {
                            case "array":
                                // The variable is an array
                                var arrayNode = globalType;

                                // Find out if base type is struct or built-in
                                var baseStatus = arrayNode.Attributes["PTypeOfStatus"].Value;
                                // Any PTypeOfStatus other than "struct type" is treated as a
                                // built-in element type.
                                switch (baseStatus)
                                {
                                    case "struct type":
                                        // Base type is struct
                                        VariableStructArray newStructArray = new VariableStructArray();

                                        newStructArray.BaseType = arrayNode.Attributes["TypeOf"].Value;
                                        newStructArray.BaseStruct = GetStructType(variableNode.OwnerDocument, newStructArray.BaseType);

                                        newVariable = newStructArray;
                                        break;

                                    case "build-in type":
                                    default:
                                        // Base type is built-in
                                        newVariable = new VariableArray { BaseType = arrayNode.Attributes["TypeOf"].Value };
                                        break;
                                }

                                // Get the dimensions of the array and its element count
                                XmlNodeList levels = arrayNode.SelectNodes("DIMENSIONS/LEVEL");
                                // ArraySize becomes the product of all dimension sizes; Math.Max
                                // turns a starting size of 0 into 1 for the first factor.
                                // Dimensions of size 3 and 4 give 3, then 12.
                                foreach (XmlNode item in levels)
                                {
                                    int lowBound = int.Parse(item.Attributes["LoBound"].Value);
                                    int upBound = int.Parse(item.Attributes["UpBound"].Value);

                                    ArrayDimensions dim = new ArrayDimensions { LoBound = lowBound, UpBound = upBound };

                                    (newVariable as VariableArray).Dimensions.Add(dim);
                                    newVariable.ArraySize = Math.Max(newVariable.ArraySize, 1) * dim.Size;
                                }

                                break;
                            case "struct type":
                                // The variable is a struct
                                newVariable = GetStructType(variableNode.OwnerDocument, type);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            newVariable.TypeName = variableNode.Attributes["Type"].Value;
            newVariable.Name = variableNode.Attributes["LName"].Value;
            newVariable.Task = null;

            // value of Addr can be null if the variable is arrtibute
            XmlAttribute address = variableNode.Attributes["Addr"];
            if (address != null)
            {
                // Addr is hexadecimal: "1A" gives 26. Without it the Address keeps its default.
                newVariable.Address = Convert.ToUInt16(address.Value, 16); 
            }

            return newVariable;
        }

        /// <summary>
        /// Builds a struct description from the TYPE node with this name and Status "struct type":
        /// its Size, and one member per FIELDS/FIELD parsed by GetVariable and given its decimal
        /// ParentOffset, the offset the expression resolver adds to the struct's address.
        /// </summary>
        private static VariableStruct GetStructType(XmlDocument xmlDcp, String structType)
        {
            VariableStruct newVariableStruct = new VariableStruct();

            // the list of structs defined in the project from which we get the members and total size of the variable
            XmlNode structNode = xmlDcp.SelectSingleNode(string.Format("//TARGET/GLOBAL/TYPE[@LName='{0}' and @Status='struct type']", structType));

            newVariableStruct.Size = int.Parse(structNode.Attributes["Size"].Value);

            foreach (XmlNode member in structNode.SelectNodes("FIELDS/FIELD"))
            {
                Variable newVariable = GetVariable(member);
                newVariable.ParentOffset = ushort.Parse(member.Attributes["ParentOffset"].Value);
                if (newVariable != null)
                {
                    newVariableStruct.Members.Add(newVariable);
                }
            }
            
            return newVariableStruct;
        }
    }
}

/*
 * Resolves a Structured Text expression naming project data, such as a variable, a struct member
 * or an indexed array element, to an absolute data address and a type name. Create loads the
 * virtual machine specification named in the .dcp into the ST compiler's parser and takes the
 * variable list from DcpParser. Each query tokenizes and parses the text, builds an expression
 * tree and walks it with SearchExpressionTree, which finds the root by name, records its address
 * and adds member and index offsets into a SearchData whose sum is the answer. One tokenizer,
 * parser and argument set serve every query.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CPSim.Trends;
using CPDev.STComp05;

namespace CPSim.Classes
{
    public class STExpressionResolver
    {
        /// <summary>
        /// Name lookup used during the walk; it returns null when no variable has the name.
        /// </summary>
        public delegate Variable VariableCheck(string name);

        private List<Variable> projectVariables;
        private STTokenizer tkn;
        private STParser parser;
        private STParser.ParserArguments parserArg;

        /// <summary>
        /// Instances come from Create, which also loads the specification and the variables this
        /// constructor leaves out.
        /// </summary>
        private STExpressionResolver()
        {
            tkn = new STTokenizer(6);
            parser = new STParser();
            parserArg = parser.GetDefaultParserArgumentsInstance();
            parser.RegisterElementaryTypes(parserArg.GlobalRoot, parserArg.Errors);
        }

        /// <summary>
        /// Accumulator for one walk: parentVariable is the variable reached so far, usAddress the
        /// root variable's address and iTotalOffset the sum of member and index offsets added on
        /// the way.
        /// </summary>
        private class SearchData
        {
            public Variable parentVariable;
            public uint usAddress;
            public uint iTotalOffset;

            // Constructor:
            public SearchData()
            {
                parentVariable = null;
                usAddress = 0;
                iTotalOffset = 0;
            }

            /// <summary>
            /// A root at 32 reached through a member at offset 4 gives 36.
            /// </summary>
            public uint AbsoluteAddress
            {
                get
                {
                    return usAddress + iTotalOffset;
                }
            }
        }

        /// <summary>
        /// Returns null when the parser cannot load the specification. A relative FILE_LOC is taken
        /// relative to the folder of the executing assembly.
        /// </summary>
        public static STExpressionResolver Create(string dcpFile)
        {
            STExpressionResolver instance = new STExpressionResolver();
            string vmSpecPath = DcpParser.GetVMSpecification(dcpFile);

            if (!Path.IsPathRooted(vmSpecPath))
            {
                vmSpecPath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), vmSpecPath);
            }

            if (!instance.parser.LoadInitialDataEx2(vmSpecPath, instance.parserArg, "2.5", out string vmSpec))
            {
                return null;
            }

            instance.projectVariables = DcpParser.GetVariables(dcpFile);

            return instance;
        }

        public List<Variable> GetVariables()
        {
            return this.projectVariables;
        }

        /// <summary>
        /// Throws when the expression cannot be resolved, including an index out of bounds or an
        /// unknown type, since ParseExpressionTree turns those into null.
        /// </summary>
        public uint GetExpressionAddress(string expression)
        {
            var searchData = this.ParseExpressionTree(expression);
            if (searchData != null)
            {
                return searchData.AbsoluteAddress;
            }

            throw new System.Exception(string.Format("Cannot determine address of: {0}", expression));
        }

        /// <summary>
        /// A non-array returns the reached variable's TypeName. An array returns its element type
        /// from BaseType when set, so "arr" and "arr[2]" both give the element type, because
        /// indexing adds an offset without changing parentVariable. An unresolved expression gives
        /// an empty string.
        /// </summary>
        public string GetExpressionType(string expression)
        {
            var searchData = this.ParseExpressionTree(expression);
            if (searchData != null && searchData.parentVariable != null)
            {
                var array = searchData.parentVariable as VariableArray;
                if (array == null)
                {
                    return searchData.parentVariable.TypeName;
                }
                else
                {
                    if (string.IsNullOrEmpty(array.BaseType))
                    {
                        return array.TypeName;
                    }
                    else
                        return array.BaseType;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns a filled SearchData only when tokenizing, parsing, building the tree and walking
        /// it all succeed; every other path, including any exception from the walk, returns null.
        /// Only a parse reporting 0 or 1 tokens parsed is accepted, and the tree is built inside a
        /// throwaway STProgram named "&lt;internal&gt;".
        /// </summary>
        private SearchData ParseExpressionTree(string expression)
        {
            SearchData searchData = null;
            TokenList tl = tkn.TokenizeSTStream(expression.ToCharArray(), 1);

            if (tl.AdjustToZeroItem())
            {
                try
                {
                    // parserArg is shared, so its Tokens are replaced on every call.
                    parserArg.Tokens = tl;
                    TokenList result = parser.ParseExpression(parserArg, out int tokensParsed);
                    if ((tokensParsed == 0) || (tokensParsed == 1))
                    {
                        if (result != null)
                        {
                            ExpressionNode ex_root;
                            STProgram internal_prog = new STProgram();

                            internal_prog.Nazwa = "<internal>";
                            internal_prog.fSrcLineOffset = 0;
                            internal_prog.fSourceCodeInfo = new SrcCodeInfo(SrcCodeInfo.SourceType.INTERNAL);

                            if (parser.CreateExpressionTree(internal_prog, result, parserArg, out ex_root))
                            {
                                // A fresh accumulator each time, so offsets from an earlier query
                                // never carry over.
                                searchData = new SearchData();
                                var ret = this.SearchExpressionTree(ex_root, this.FindVariableByName, searchData);
                                if (ret.Key)
                                {
                                    return searchData;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive and over top-level project variables only; the first match wins. Struct
        /// members are found through the struct's Members list instead.
        /// </summary>
        private Variable FindVariableByName(string nameToCheck)
        {
            var variable = this.projectVariables.Find(v => v.Name.Equals(nameToCheck, StringComparison.InvariantCultureIgnoreCase));
            
            return variable;
        }

        /// <summary>
        /// Walks the tree recursively, adding to data as it goes, and returns whether the part
        /// under node resolved along with a name, usually the token last handled or the one that
        /// failed. Index errors and unresolved types throw rather than return false.
        /// </summary>
        private KeyValuePair<bool, string> SearchExpressionTree(ExpressionNode node, VariableCheck variableCheck, SearchData data)
        {
            // An index node: the first child is the array expression, the others are integer
            // literal indices, one per dimension in order.
            if (node.Data.Tekst.Equals("[]"))
            {
                bool ret = true;
                int nDimension = 0;
                foreach (ExpressionNode n in node.Nodes)
                {
                    if (n.Data.Typ != STTokenType.INTEGER)
                    {
                        // Only the array expression is resolved here; an index that is not an
                        // integer literal (a variable, an expression) cannot be.
                        if (n != node.FirstChildNode)
                            return new KeyValuePair<bool, string>(false, n.Data.Tekst);
                        var result = this.SearchExpressionTree(n, variableCheck, data);
                        ret &= result.Key;
                    }
                    else
                    {
                        // Offsets are row-major. For ARRAY[1..3, 0..4] with element size 2 and a
                        // second-dimension Size of 5, index [2, 3] adds (2-1)*5*2 = 10, then
                        // (3-0)*1*2 = 6, 16 in total. When ArraySize is 0 the index adds nothing
                        // and only the dimension counter moves on.
                        if (data.parentVariable.ArraySize > 0)
                        {
                            VariableArray a = data.parentVariable as VariableArray;
                            int index;

                            if (int.TryParse(n.Data.Tekst, out index))
                            {
                                if ((a.Dimensions[nDimension].LoBound <= index) && (a.Dimensions[nDimension].UpBound >= index))
                                {
                                    index -= a.Dimensions[nDimension].LoBound;
                                    
                                    // The element size comes from the struct's Size for struct
                                    // arrays, and otherwise from the parser's allocated size of
                                    // the base type.
                                    int baseTypeSize = 0;
                                    if (a is VariableStructArray)
                                    {
                                        var s = a as VariableStructArray;
                                        if ((a as VariableStructArray).BaseStruct == null)
                                            throw new System.Exception(string.Format("Cannot resolve type: {0}", a.Type));
                                        baseTypeSize = s.BaseStruct.Size;
                                    }
                                    else
                                    {
                                        var typeNode = parserArg.GlobalRoot.QueryGlobalNameType(a.BaseType, out int nodeDepth) as STAbstractType;
                                        if (typeNode == null)
                                            throw new System.Exception(string.Format("Cannot resolve base type: {0} of {1}", a.BaseType, a.Type));
                                        if (typeNode.fAllocated == AllocStatus.ALLOCATED)
                                        {
                                            baseTypeSize = typeNode.fAllocSize;
                                        }
                                        else
                                            throw new System.Exception(string.Format("Cannot determine type size: {0}", a.BaseType));
                                    }

                                    int dimCount = 1;
                                    // The stride in elements is the product of the sizes of all
                                    // dimensions after this one.
                                    for (int i = a.Dimensions.Count - 1; i > nDimension; i--)
                                    {
                                        dimCount *= a.Dimensions[i].Size;
                                    }

                                    index *= dimCount;
                                    index *= baseTypeSize;

                                    data.iTotalOffset += ((uint)index);
                                }
                                else
                                    throw new System.Exception(string.Format("Index {0} out of bounds: [{1}..{2}]", a.Name, a.Dimensions[nDimension].LoBound, a.Dimensions[nDimension].UpBound));
                            }

                        }
                        ++nDimension;
                    }
                }
                return new KeyValuePair<bool, string>(ret, null);
            }
            else if (node.Data.Tekst.Equals("."))
            {
                // Member access on a plain name, such as "s.x": the root is looked up and its
                // address taken. For a struct, the named member must exist and its ParentOffset is
                // added; for any other root, success comes back with the root's address and the
                // member name is not checked.
                if (node.FirstChildNode.GetTreeDepth(0) == 0)
                {
                    Variable parentVar = variableCheck(node.FirstChildNode.Data.Tekst);
                    if (parentVar == null)
                    {
                        return new KeyValuePair<bool, string>(false, node.FirstChildNode.Data.Tekst);
                    }
                    data.parentVariable = parentVar;
                    data.usAddress = parentVar.Address;

                    if (parentVar is VariableStruct)
                    {
                        // Find the child variable
                        if (node.LastChildNode != null)
                        {
                            Variable member = (parentVar as VariableStruct).Members.Find(m => m.Name.Equals(node.LastChildNode.Data.Tekst, StringComparison.InvariantCultureIgnoreCase));
                            if (member != null)
                            {
                                data.parentVariable = member;
                                data.iTotalOffset += member.ParentOffset;
                                return new KeyValuePair<bool, string>(true, node.FirstChildNode.Data.Tekst);
                            }
                        }
                        return new KeyValuePair<bool, string>(false, node.LastChildNode.Data.Tekst);
                    }
                    return new KeyValuePair<bool, string>(true, node.FirstChildNode.Data.Tekst);
                }
                else
                {
                    // A deeper left side, such as "arr[2].f" or "a.b.c", is resolved first, then
                    // the member is looked up in the struct reached or in a struct array's base
                    // struct. With element Size 8, bounds starting at 0 and f at offset 4,
                    // "arr[2]" adds 16 and ".f" adds 4.
                    var ret = this.SearchExpressionTree(node.FirstChildNode, variableCheck, data);
                    if (ret.Key)
                    {
                        if (data.parentVariable is VariableStruct)
                        {
                            var member = (data.parentVariable as VariableStruct).Members.Find(m => m.Name.Equals(node.LastChildNode.Data.Tekst, StringComparison.InvariantCultureIgnoreCase));
                            if (member != null)
                            {
                                data.parentVariable = member;
                                data.iTotalOffset += member.ParentOffset;
                                return new KeyValuePair<bool, string>(true, node.LastChildNode.Data.Tekst);
                            }
                        }
                        else if (data.parentVariable is VariableStructArray)
                        {
                            VariableStructArray vArray = (VariableStructArray)data.parentVariable;
                            foreach (Variable member in vArray.BaseStruct.Members)
                            {
                                if (member.Name.Equals(node.LastChildNode.Data.Tekst, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    data.parentVariable = member;
                                    data.iTotalOffset += member.ParentOffset;
                                    return new KeyValuePair<bool, string>(true, node.LastChildNode.Data.Tekst);
                                }
                            }
                        }

                    }
                    return new KeyValuePair<bool, string>(false, null);
                }
            }
            else if (node.Data.Typ == STTokenType.IDENTIFIER)
            {
                // A bare name sets the root and its address; on failure the unknown name is
                // returned.
                var v = variableCheck(node.Data.Tekst);
                if (v != null)
                {
                    data.parentVariable = v;
                    data.usAddress = v.Address;
                    return new KeyValuePair<bool, string>(true, node.Data.Tekst);
                }
                return new KeyValuePair<bool, string>(false, node.Data.Tekst);
            }
            else if (node.Data.Typ == STTokenType.INTEGER)
            {
                // An integer outside an index node is applied to the first dimension only, with no
                // stride for later dimensions; when the reached variable is not an array it
                // succeeds without adding anything.
                if (data.parentVariable is VariableArray)
                {
                    VariableArray a = data.parentVariable as VariableArray;
                    int index;
                    if (int.TryParse(node.Data.Tekst, out index))
                    {
                        if ((a.Dimensions[0].LoBound <= index) && (a.Dimensions[0].UpBound >= index))
                        {
                            index -= a.Dimensions[0].LoBound;
                            int baseTypeSize = 0;
                            if (a is VariableStructArray)
                            {
                                VariableStructArray s = a as VariableStructArray;
                                if (string.IsNullOrEmpty((a as VariableStructArray).BaseType))
                                    throw new System.Exception(string.Format("Cannot resolve type: {0}", a.Type));
                                baseTypeSize = s.BaseStruct.Size;
                            }
                            else
                            {
                                var typeNode = parserArg.GlobalRoot.QueryGlobalNameType(a.BaseType, out int nodeDepth) as STAbstractType;
                                if (typeNode == null)
                                    throw new System.Exception(string.Format("Cannot resolve base type: {0} of {1}", a.BaseType, a.Type));
                                if (typeNode.fAllocated == AllocStatus.ALLOCATED)
                                {
                                    baseTypeSize = typeNode.fAllocSize;
                                }
                                else
                                    throw new System.Exception(string.Format("Cannot determine type size: {0}", a.BaseType));
                            }
                            index *= baseTypeSize;
                            data.iTotalOffset += (uint)index;
                            return new KeyValuePair<bool, string>(true, node.Data.Tekst);
                        }
                        throw new System.Exception(string.Format("Index {0} out of bounds: [{1}..{2}]", a.Name, a.Dimensions[0].LoBound, a.Dimensions[0].UpBound));
                    }
                    return new KeyValuePair<bool, string>(false, node.Data.Tekst);
                }
                return new KeyValuePair<bool, string>(true, node.Data.Tekst);
            }
            // Any other node kind, such as another operator or a literal of another type, fails.
            return new KeyValuePair<bool, string>(false, null);
        }
    }
}

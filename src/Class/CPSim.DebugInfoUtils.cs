/*
 * Loads a virtual machine specification from LCF XML into a registry of instruction functions, and
 * turns disassembled VM code lines into a list of variables to watch plus a text describing each
 * instruction. LoadLCFFunctions fills GlobalRoot and follows PRE and POST includes recursively.
 * LoadCodeChunks fills CodeChunks with code address ranges and their local variables. On each
 * call, ProcessAutoVariables clears autolist, adds the locals of the chunk containing the current
 * code address, then parses every line's instruction and names fields, looks the instruction up in
 * GlobalRoot and adds watches for its operands through SetAutoVariableWatch. Without the two
 * loaders, calls still succeed but yield no instruction descriptions and no local watches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CPDev.ConfigManager;
using CPDev.STComp05;
using ParserArguments = CPDev.STComp05.STParser.ParserArguments;
using System.Xml;

namespace CPSim.Class
{
    /// <summary>
    /// Obiekt ten obsługuje parsowanie funkcji w VMCode sterownika.
    /// Wczytuje je na podstawie pliku .xml i na ich podstawie parsuje dane w liście Autos (lista obserwowanych zmiennych).
    /// </summary>
    public class DebugInfoUtils
    {
        //mogą być sobie wszędzie :)
        public static readonly char[] TempVarIndicators = new char[] { '?', '$' };

        //info o wszystkich funkcjach (wczyt z LCF)
        public IdentRoot GlobalRoot = null; //beda wszystkie funkcje "insert" i "test" i "ifthen" itp.
        // Sekcja opcji auto informacji
        public List<ListViewVarEntry> autolist = new List<ListViewVarEntry>();

        public DebugInfoUtils()
        {
        }

        /// <summary>
        /// Returns an empty string on success, otherwise an error text; load failures are reported
        /// in the text instead of being thrown. GlobalRoot is created only when null, so included
        /// files and repeated calls all register into the same registry.
        /// </summary>
        public string LoadLCFFunctions(string lcfPath)
        {
            string regError1, regError2;
            STFunction znalFunc1, znalFunc2;
            //wczytywanie: 
            if (string.IsNullOrEmpty(lcfPath))
            {
                GlobalRoot = null;
                return "ERROR: EMPTY LCF";
            }

            XmlDocument TM = new XmlDocument();
            // When loading fails here, the method returns before touching GlobalRoot, so the
            // functions of earlier loads stay registered.
            try
            {
                TM.Load(lcfPath);
            }
            catch (System.IO.FileNotFoundException e)
            {
                return String.Format("The LCF file: \"{0}\" not found. Check your configuration. System message: '{1}'", lcfPath, e.Message);
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                return String.Format("The LCF directory: \"{0}\" not found. Check your configuration. System message: '{1}'", lcfPath, e.Message);
            }
            catch (Exception e)
            {
                return String.Format("Error when parsing LCF file: \"{0}\". System message: '{1}'", lcfPath, e.Message);
            }

            //obsługa includów <cpdevVMSpecDef> <VMSPEC> <INCLUDE> <PRE>
            foreach (XmlElement ixel in TM.SelectNodes(string.Format("/{0}/VMSPEC/INCLUDE/PRE", ConfigManager.ROM.gCPDevRootConst)))
            {

                // The include's element text is combined with this file's directory, so a relative
                // include is resolved beside the file that names it, at every nesting level.
                string strpath = System.IO.Path.GetDirectoryName(lcfPath); //z jakiego katalogu importujemy?
                // PRE includes are loaded before this file's own definitions, and POST includes
                // after them; an error of an included file is returned as this file's.
                string includeError = LoadLCFFunctions(System.IO.Path.Combine(strpath, ixel.InnerText));
                // An empty string is the success value of the recursive call; any other text stops
                // this load at once.
                if (includeError != String.Empty)
                    return includeError;
            }


            // The document is accepted only if its root element has the configured root name and a
            // version attribute starting with "1.", e.g. "1.0"; anything else takes the else
            // branch.
            XmlElement tmprt = TM.SelectSingleNode(string.Format("/{0}", ConfigManager.ROM.gCPDevRootConst)) as XmlElement;
            if (tmprt != null
                && tmprt.Name.Equals(ConfigManager.ROM.gCPDevRootConst, StringComparison.InvariantCultureIgnoreCase)
                && tmprt.GetAttribute("version").StartsWith("1."))
            {
                System.Xml.XmlNode wersja = TM.SelectSingleNode(string.Format("/{0}/VMSPEC/USER/version", ConfigManager.ROM.gCPDevRootConst));
                if (wersja != null)
                    if (wersja is System.Xml.XmlElement)
                    {
                        string wers = (wersja as System.Xml.XmlElement).InnerText;
                    }

                // Created only once, so definitions from PRE includes, this file and POST includes
                // end up side by side.
                if (GlobalRoot == null)
                {
                    GlobalRoot = new IdentRoot();
                }
                foreach (System.Xml.XmlNode nod in TM.SelectNodes(string.Format("/{0}/VMSPEC/FUNCTIONS/function", ConfigManager.ROM.gCPDevRootConst)))
                {
                    XmlElement fel = nod as XmlElement;
                    // Each function element becomes one STBuildInFunc carrying its name, comment
                    // text, return type and VM code string.
                    STBuildInFunc sbif = new STBuildInFunc();
                    sbif.Nazwa = fel.GetAttribute("name");
                    sbif.UserComment = ExtractTextContentEx(fel.SelectSingleNode("./comment"));
                    sbif.ReturnTypeAsString = fel.GetAttribute("return");

                    string vmc = fel.GetAttribute("vmcode");
                    // An asterisk anywhere in the vmcode attribute marks the function as taking a
                    // variable number of arguments.
                    sbif.fMultiArg = vmc.IndexOf('*') >= 0;
                    sbif.BuildInVMCode = vmc;

                    // GetElementsByTagName returns matching descendants at any depth, not only
                    // direct children, in document order.
                    XmlNodeList argslst = fel.GetElementsByTagName("arg");
                    sbif.SetParameterCapacity(argslst.Count);

                    bool NoErr = true;
                    // The loop stops at the first argument that SetParameterRef rejects; later
                    // arguments are not set.
                    for (int ax = 0; NoErr && ax < argslst.Count; ax++)
                    {
                        if (argslst[ax] is System.Xml.XmlElement)
                        {
                            System.Xml.XmlElement argel = (System.Xml.XmlElement)argslst[ax];
                            string argname = argel.GetAttribute("name");
                            // Unnamed arguments get the pattern "in*"; the asterisk becomes the
                            // zero-based position, so an unnamed third argument is "in2" and a
                            // name "x*" at position 1 becomes "x1".
                            if (string.IsNullOrEmpty(argname))
                                argname = "in*";
                            argname = argname.Replace("*", ax.ToString());
                            STVariable argVar = new STVariable();
                            argVar.VarVisibility = CPD_Objs.VisibilityAttrs.Parameter;

                            //obsługa musi być dla po schematach.. przygotowanie.
                            argVar.VarTypeAsString = argel.GetAttribute("type");

                            argVar.Nazwa = argname;


                            // The "no" attribute gives the parameter's slot; a false result ends
                            // the argument loop through NoErr.
                            if (!sbif.SetParameterRef(argel.GetAttribute("no"), argVar)) NoErr = false;
                        }
                    }
                    // Functions are reordered and registered whatever NoErr holds, while system
                    // procedures below are registered only when every argument was accepted.
                    sbif.ReorderParameters();
                    // Functions go into the "$DEFAULT" namespace and system procedures into
                    // "$VMSYS"; GetVMFunctionByCode later searches the registry by VM code.
                    GlobalRoot.RegisterFunctionInNamespace("$DEFAULT", sbif, ParserArguments.CompilerPhaseMode.STCNormalExecution, out regError1, out znalFunc1);
                }
                // System procedures have no return type; their argument types may be pseudo-types
                // beginning with a colon.
                foreach (XmlNode nod in TM.SelectNodes(string.Format("/{0}/VMSPEC/SYSTEM/sysproc", ConfigManager.ROM.gCPDevRootConst)))
                {
                    XmlElement fel = nod as XmlElement;
                    STVMSysProc sbif = new STVMSysProc();
                    sbif.Nazwa = fel.GetAttribute("name");
                    sbif.BuildInVMCode = fel.GetAttribute("vmcode");
                    sbif.UserComment = ExtractTextContentEx(fel.SelectSingleNode("./comment"));

                    XmlNodeList argslst = fel.GetElementsByTagName("arg");
                    sbif.SetParameterCapacity(argslst.Count);

                    bool NoErr = true;
                    for (int ax = 0; NoErr && ax < argslst.Count; ax++)
                    {
                        if (argslst[ax] is System.Xml.XmlElement)
                        {
                            System.Xml.XmlElement argel = (System.Xml.XmlElement)argslst[ax];
                            string argname = argel.GetAttribute("name");
                            if (string.IsNullOrEmpty(argname))
                                argname = "in*";
                            argname = argname.Replace("*", ax.ToString());
                            STVariable argVar = new STVariable();
                            argVar.VarVisibility = CPD_Objs.VisibilityAttrs.Parameter;

                            // Pseudo-types set visibility flags: code labels become WORD,
                            // ":gdlabel" and ":rdlabel" alone assign no type, and ":imm.*" marks
                            // an immediate of any type; the prefixes ":imm.", ":gdlabel." and
                            // ":rdlabel." are followed by a real type name.
                            string tip = argel.GetAttribute("type");
                            if (tip == ":gclabel")
                            {
                                argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelCode;
                                argVar.VarTypeAsString = "WORD";
                            }
                            else if (tip == ":rclabel")
                            {
                                argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelCodeOfsReverted;
                                argVar.VarTypeAsString = "WORD";
                            }
                            else if (tip == ":gdlabel")
                            {
                                // No type is assigned here; if it stays null or empty,
                                // ProcessCommmandInfo watches this argument as "?RAW".
                                argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelData;
                            }
                            else if (tip == ":rdlabel")
                            {
                                argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelDataOfsReverted;
                            }
                            else if (tip == ":imm.*")
                            {
                                argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.ImmediateAnyType;
                            }
                            else
                            {
                                // The prefix is cut off by length: ":imm.INT" loses 5 characters
                                // and leaves "INT", ":gdlabel.DINT" loses 9 and leaves "DINT".
                                if (tip.StartsWith(":imm."))
                                {
                                    argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.ImmediateValue;
                                    tip = tip.Remove(0, 5);
                                }
                                else if (tip.StartsWith(":gdlabel."))
                                {
                                    argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelData;
                                    tip = tip.Remove(0, 9);
                                }
                                else if (tip.StartsWith(":rdlabel."))
                                {
                                    argVar.VarVisibility |= CPD_Objs.VisibilityAttrs.LabelDataOfsReverted;
                                    tip = tip.Remove(0, 9);
                                }

                                // Any other text, including an unrecognised colon form, is stored
                                // as given; ProcessCommmandInfo takes the part after the last dot
                                // of such a string as the display type.
                                argVar.VarTypeAsString = tip;
                            }


                            //obsługa musi być dla po schematach.. przygotowanie.

                            argVar.Nazwa = argname;


                            if (!sbif.SetParameterRef(argel.GetAttribute("no"), argVar)) NoErr = false;
                        }
                    }
                    // A procedure with a rejected argument is dropped entirely and never becomes
                    // findable by its VM code.
                    if (NoErr)
                    {
                        sbif.ReorderParameters();
                        GlobalRoot.RegisterFunctionInNamespace("$VMSYS", sbif, ParserArguments.CompilerPhaseMode.STCNormalExecution, out regError2, out znalFunc2);
                    }
                }

                // POST includes are read after this file's own definitions, in the same way as PRE
                // includes.
                foreach (XmlElement ixel in TM.SelectNodes(string.Format("/{0}/VMSPEC/INCLUDE/POST", ConfigManager.ROM.gCPDevRootConst)))
                {
                    string strpath = System.IO.Path.GetDirectoryName(lcfPath); //z jakiego katalogu importujemy?
                    string includeError = LoadLCFFunctions(System.IO.Path.Combine(strpath, ixel.InnerText));
                    if (includeError != String.Empty)
                        return includeError;
                }
            }
            else
            {
                GlobalRoot = null;
                // Clearing the registry here means a file of the wrong format also discards
                // everything loaded before it.
                return String.Format("The LCF file: \"{0}\" is not a VM specification of a known version.", lcfPath);
            }
            // Empty string signals success to callers and to recursive include loads.
            return string.Empty;
        }

        /// <summary>
        /// Wczytuje fragmenty kodu VM (zakresy adresów i zmienne lokalne) z listy węzłów XML.
        /// </summary>
        /// <param name="nodelst"></param>
        public void LoadCodeChunks(XmlNodeList nodelst)
        {
            // The list is reused and emptied, so chunks from an earlier load never mix with new
            // ones.
            if (CodeChunks == null)
                CodeChunks = new List<VMachChunk>();
            else
                CodeChunks.Clear();

            foreach (XmlElement nod in nodelst)
            {
                if (nod != null)
                {
                    // VMachChunk parses hexadecimal attributes; a value that is not valid hex
                    // throws out of this method, leaving the chunks read so far in the list.
                    VMachChunk chk = new VMachChunk(nod);
                    CodeChunks.Add(chk);
                }
            }
        }

        /// <summary>
        /// Concatenates only the direct text and CDATA children in document order; nested elements
        /// and XML comments are skipped, so
        /// &lt;comment&gt;a&lt;b&gt;x&lt;/b&gt;&lt;![CDATA[c]]&gt;&lt;/comment&gt; gives "ac".
        /// </summary>
        public static string ExtractTextContent(XmlElement xel)
        {
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode nod in xel.ChildNodes)
            {
                var cd = nod as System.Xml.XmlCDataSection;
                if (cd != null)
                {
                    sb.Append(cd.Data);
                    continue;
                }

                var te = nod as System.Xml.XmlText;
                if (te != null)
                {
                    sb.Append(te.Value);
                }

            }
            return sb.ToString();
        }

        /// <summary>
        /// A null or non-element node yields an empty string, so a function without a comment child
        /// gets an empty UserComment.
        /// </summary>
        public static string ExtractTextContentEx(XmlNode xnod)
        {
            XmlElement xel = xnod as XmlElement;
            if (xel == null)
                return string.Empty;
            return ExtractTextContent(xel);
        }

        /// <summary>
        /// Looks the instruction up by its VM code. No match returns "X - instruction code not
        /// found"; one match sets znalazl and returns its signature (with the return type for
        /// functions) and comment; several matches set bMultipleFound, leave znalazl null and list
        /// every candidate. With no registry both outputs stay at their defaults and the text is
        /// empty.
        /// </summary>
        public string GetCommandInfo(string cmd, List<string> args, out STFunction znalazl, out bool bMultipleFound)
        {

            znalazl = null;
            bMultipleFound = false;
            if (GlobalRoot != null)
            {
                List<STFunction> lstmatched = GlobalRoot.GetVMFunctionByCode(cmd);
                switch (lstmatched.Count)
                {
                    case 0: return string.Format("{0} - instruction code not found", cmd);
                    case 1:
                        znalazl = lstmatched[0];
                        if (znalazl.TypeCat == STTypeCat.FunctionObject)
                            return string.Format("{0}:{1} - \r\n{2}", znalazl.CreateFunctionSignature(), znalazl.ReturnTypeAsString, znalazl.UserComment);
                        else
                            return string.Format("{0} - \r\n{1}", znalazl.CreateFunctionSignature(), znalazl.UserComment);
                    default:
                        bMultipleFound = true;
                        StringBuilder sb2 = new StringBuilder("Multiple match:\r\n");
                        foreach (STFunction fu in lstmatched)
                        {
                            sb2.AppendFormat("{0} - \r\n{1}\r\n", fu.CreateFunctionSignature(), fu.UserComment);
                        }
                        return sb2.ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Per-line operand texts and operand names, cleared for each line in ProcessAutoVariables;
        /// ProcessCommmandInfo receives them as parameters of the same names.
        /// </summary>
        List<string> PAV_args;
        List<string> PAV_argNames;
        /// <summary>
        /// Pairs operand addresses with names and types and registers a watch for each. For
        /// functions, name 0 is the result at operand 0 typed by the return type, and name a (a ≥
        /// 1) uses parameter a-1 and operand a; for system procedures, parameter a, name a and
        /// operand a line up directly.
        /// </summary>
        private void ProcessCommmandInfo(STFunction fdone, string cmd, string cmdName, List<string> PAV_args, List<string> PAV_argNames, uint vmach_DPTR)
        {
            STTypeCat ftc = fdone.TypeCat;
            if (ftc == STTypeCat.FunctionObject) //funkcja
            {
                // The first name is the function's result, watched relative to the data pointer
                // with the return type.
                if (PAV_argNames.Count > 0)
                    SetAutoVariableWatch(PAV_argNames[0], LEOffsToWORD(PAV_args[0]), fdone.ReturnTypeAsString, ListViewVarEntry.MemKind.mkFreezed, 2, vmach_DPTR);//Przekomplikować można zawsze...Ale to chyba musi tak być
                for (int a = 1; a < PAV_argNames.Count; a++)
                {
                    STVariable arg = fdone.GetParameter(a - 1);
                    // For a multi-argument function, extra operands reuse the nearest defined
                    // parameter at or below index a: with parameters 0 and 1 and a = 3,
                    // GetParameter(2) is null, so the search tries 3, 2 and then 1 and uses
                    // parameter 1.
                    if (arg == null)
                        if (fdone.MulitArg) //poszukaj ostatniego z wpisanych parametrów w funkcji
                        {
                            for (int bx = a; bx >= 0; bx--)
                            {
                                arg = fdone.GetParameter(bx);
                                if (arg != null) break;
                            }
                        }
                    // An operand without a parameter ends the whole method, so no later operand of
                    // this instruction is watched.
                    if (arg == null) return;
                    if (
                        !CPD_Objs.HasBitSet(arg.VarVisibility,
                                            CPD_Objs.VisibilityAttrs.LabelCode |
                                            CPD_Objs.VisibilityAttrs.LabelCodeOfsReverted |
                                            CPD_Objs.VisibilityAttrs.ImmediateValue |
                                            CPD_Objs.VisibilityAttrs.ImmediateAnyType)) //skaczemy = nie ma potrzeby obserwacji, to modyfikacja pamięci
                    {
                        // Data labels are absolute addresses and become global watches; other
                        // operands are frozen watches that store the current data pointer as their
                        // base.
                        ListViewVarEntry.MemKind mk;
                        if (CPD_Objs.HasBitSet(arg.VarVisibility, CPD_Objs.VisibilityAttrs.LabelData))
                            mk = ListViewVarEntry.MemKind.mkGlobal;
                        else
                            mk = ListViewVarEntry.MemKind.mkFreezed;
                        SetAutoVariableWatch(PAV_argNames[a], LEOffsToWORD(PAV_args[a]), arg.VarTypeAsString, mk, 2, vmach_DPTR);//Przekomplikować można zawsze...Ale to chyba musi tak być
                    }
                }
            }
            else if (ftc == STTypeCat.VmSystem) //sys proc
            {
                // Unlike the function branch, immediates are watched here; only code labels are
                // skipped.
                for (int a = 0; a < fdone.GetParametersCount(); a++)
                {
                    STVariable arg = fdone.GetParameter(a);
                    if (!CPD_Objs.HasBitSet(arg.VarVisibility, CPD_Objs.VisibilityAttrs.LabelCode | CPD_Objs.VisibilityAttrs.LabelCodeOfsReverted))
                    //skaczemy = nie ma potrzeby obserwacji, to modyfikacja pamięci
                    {
                        //kolejność ważna.
                        ListViewVarEntry.MemKind mk;
                        if (CPD_Objs.HasBitSet(arg.VarVisibility, CPD_Objs.VisibilityAttrs.LabelData))
                            mk = ListViewVarEntry.MemKind.mkGlobal;
                        else
                            mk = ListViewVarEntry.MemKind.mkFreezed; //w tych przypadkach to inna fch.

                        // An empty type leaves nothing to decode, so the raw "?RAW" display type
                        // is used.
                        if (string.IsNullOrEmpty(arg.VarTypeAsString)) //bywa, że pusty, wtedy pokażmy wszystko to!
                        {
                            SetAutoVariableWatch(PAV_argNames[a], LEOffsToWORD(PAV_args[a]), "?RAW",
                                                 mk, 2, vmach_DPTR); //Przekomplikować można zawsze...Ale to chyba musi tak być
                        }
                        else if (arg.VarTypeAsString.StartsWith(":")) //nieprzeformułowane
                        {
                            // The last dot segment is the type: ":x.BYTE" gives "BYTE", ":x."
                            // gives an empty segment and falls back to "?RAW", and a colon string
                            // without a dot is used whole.
                            string[] tipstr = arg.VarTypeAsString.Split('.');
                            if (string.IsNullOrEmpty(tipstr[tipstr.Length - 1]))
                            {
                                SetAutoVariableWatch(PAV_argNames[a], LEOffsToWORD(PAV_args[a]), "?RAW",
                                                     mk, 2, vmach_DPTR);
                            }
                            else
                            {
                                SetAutoVariableWatch(PAV_argNames[a], LEOffsToWORD(PAV_args[a]),
                                                     tipstr[tipstr.Length - 1],
                                                     mk, 2, vmach_DPTR);
                            }
                        }
                        else //przeformulowane.. to nie ma co :)
                        {
                            SetAutoVariableWatch(PAV_argNames[a], LEOffsToWORD(PAV_args[a]), arg.VarTypeAsString,
                                                 mk, 2, vmach_DPTR); //Przekomplikować można zawsze...Ale to chyba musi tak być
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges a watch into autolist: an entry matches only when address, name, display type
        /// (ordinal comparison) and memory kind are all equal. A match refreshes its counter and,
        /// for frozen entries, its stored data pointer; otherwise a new entry is appended, so the
        /// same operand seen twice in one step yields one entry.
        /// </summary>
        private void SetAutoVariableWatch(string NazwaZmObserwacji, ushort AdresObserwacji, string TypObserwacji,
                                          ListViewVarEntry.MemKind RodzajPamieci, int LiczbaWykonan, uint vmach_DPTR)
        {
            bool NaZiemi = false;
            for (int a = 0; a < autolist.Count; a++)
            {
                ListViewVarEntry lwve = autolist[a];
                if (lwve.AddrInDev == AdresObserwacji && lwve.VarLName.Equals(NazwaZmObserwacji, StringComparison.Ordinal) &&
                    lwve.VarDispType.Equals(TypObserwacji, StringComparison.Ordinal) && lwve.MemType == RodzajPamieci)
                {
                    NaZiemi = true;
                    // The shown callers always pass 2, replacing the value 3 that the
                    // ListViewVarEntry constructor gives.
                    lwve.useCounter = LiczbaWykonan;
                    if (RodzajPamieci == ListViewVarEntry.MemKind.mkFreezed)
                        lwve.ThereRefPtr = (ushort)vmach_DPTR;
                    break;
                }
            }
            if (!NaZiemi)
            {
                // The constructor's counter of 3 is replaced a few lines below by LiczbaWykonan.
                ListViewVarEntry lwve = new ListViewVarEntry(AdresObserwacji, RodzajPamieci, NazwaZmObserwacji);
                if (RodzajPamieci == ListViewVarEntry.MemKind.mkFreezed)
                    lwve.ThereRefPtr = (ushort)vmach_DPTR;
                lwve.VarDispType = TypObserwacji;
                lwve.useCounter = LiczbaWykonan;
                autolist.Add(lwve);
            }
        }


        /// <summary>
        /// Domyśla się, czy z tego fragmentu tekstu da się wyciągnąć adres.
        /// Ichni byte-order w szeregowaniu wieloślowowych danych to little-endian, czyli odwrotnie do big-endian.
        /// </summary>
        /// <param name="TextOffsetInLE"></param>
        /// <returns></returns>
        private ushort LEOffsToWORD(string TextOffsetInLE)
        {
            // Reads at most the first four characters as hex and swaps the two bytes: "3412" gives
            // 0x3412 and returns 0x1234, "3412AB" is cut to "3412" with the same result, and "12"
            // becomes 0x1200.
            try
            {
                int vpt;
                if (TextOffsetInLE.Length > 4)
                {
                    vpt = Convert.ToInt32(TextOffsetInLE.Substring(0, 4), 16);
                }
                else
                {
                    vpt = Convert.ToInt32(TextOffsetInLE, 16);
                }

                //Byteswap:
                vpt = ((vpt & 0xff00) >> 8) | ((vpt & 0x00ff) << 8);
                return (ushort)vpt;

            }
            catch
            {
                // Null, non-hex or otherwise unparsable text returns 0xFFFF, which is then used as
                // an ordinary watch address.
                return 0xffff;
            }

        }

        /// <summary>
        /// Each line is split on '|': field 1 holds the instruction and its operands separated by
        /// spaces, field 2 the names separated by spaces or commas. For "0010 | OP 3412 0200 | OP,
        /// res, a", the command is "OP", the operands are "3412" and "0200", the instruction name
        /// is "OP" and the operand names are "res" and "a". Returns one description block per line
        /// that has an instruction.
        /// </summary>
        public string ProcessAutoVariables(List<string> lines, uint wCSIP, uint wDataOfs)
        {
            autolist.Clear();
            // Locals are added right after clearing, before any operand watches; equal entries
            // from operands are then merged into them.
            MakeViewLocalVars(wCSIP, wDataOfs);
            //parsing...
            string PAV_cmd = null;
            string PAV_cmdName = null;
            if (labeltext == null)
                labeltext = new StringBuilder();
            else
                labeltext.Remove(0, labeltext.Length);

            foreach (string line in lines)
            {
                // Lists are reused and cleared per line, so operands and names never carry over to
                // the next line.
                if (PAV_args == null)
                    PAV_args = new List<string>();
                else
                    PAV_args.Clear();
                if (PAV_argNames == null)
                    PAV_argNames = new List<string>();
                else
                    PAV_argNames.Clear();
                if (!string.IsNullOrEmpty(line))
                {
                    bool bMulti = false;
                    STFunction fSingleInfo = null;
                    var mtchs = line.Split('|');
                    // A line with no second field, or an empty one, adds neither text nor watches.
                    if ((mtchs.Length > 1) && (!string.IsNullOrEmpty(mtchs[1])))
                    {
                        string v_line = mtchs[1].Trim(); //usuwamy białe znaki i inne duperele na zewnątrz..
                        if (!string.IsNullOrEmpty(v_line))
                        {
                            // Runs of spaces produce empty tokens, which are skipped; the first
                            // non-empty token is the command and the rest are operands.
                            var cmdspl = v_line.Split(' ');
                            int a = 0;
                            PAV_args.Clear();
                            PAV_cmd = null;
                            for (; a < cmdspl.Length; a++)
                            {
                                if (!string.IsNullOrEmpty(cmdspl[a]))
                                {
                                    if (string.IsNullOrEmpty(PAV_cmd))
                                    {
                                        PAV_cmd = cmdspl[a];
                                    }
                                    else
                                    {
                                        PAV_args.Add(cmdspl[a]);
                                    }
                                }

                            }
                            // Every instruction line adds one block, including the "not found"
                            // text, so the output stays in step with the lines.
                            labeltext.AppendFormat("{0}\r\n", GetCommandInfo(PAV_cmd, PAV_args, out fSingleInfo, out bMulti));
                        }
                    }

                    // Watches are built only when the lookup found at least one function and the
                    // line has a non-empty names field.
                    if (((fSingleInfo != null) || bMulti) && mtchs.Length > 2 && !string.IsNullOrEmpty(mtchs[2]))
                    {
                        string s_line = mtchs[2].Trim(); //usuwamy białe znaki i inne duperele na zewnątrz..
                        if (!string.IsNullOrEmpty(s_line))
                        {
                            // Splitting on both separators turns "OP, res" into "OP", "" and
                            // "res"; the empty tokens are skipped below.
                            var names1 = s_line.Split(' ', ','); //odrzuca nulls
                            int a = 0;
                            int steping = 0;
                            for (; a < names1.Length; a++)
                            {
                                if (!string.IsNullOrEmpty(names1[a]))
                                    switch (steping)
                                    {
                                        // The first name token is the instruction name; if it
                                        // starts with a colon, the loop index jumps to the end, so
                                        // the line gets no operand names and no operand watches.
                                        case 0:
                                            if (names1[a].StartsWith(":"))
                                                a = names1.Length;
                                            else
                                                PAV_cmdName = names1[a];
                                            steping = 1;
                                            break;
                                        case 1:
                                            PAV_argNames.Add(names1[a]);
                                            break;
                                    }
                            }
                        }
                        // With several candidates, every one is processed in turn, so the same
                        // operands may be watched once per candidate type.
                        if (fSingleInfo != null)
                        {
                            ProcessCommmandInfo(fSingleInfo, PAV_cmd, PAV_cmdName, PAV_args, PAV_argNames, wDataOfs);
                        }
                        else
                        {
                            // GlobalRoot is non-null here because bMulti is set only after a
                            // lookup in it.
                            var lstfound = GlobalRoot.GetVMFunctionByCode(PAV_cmd);
                            foreach (STFunction fu in lstfound)
                            {
                                ProcessCommmandInfo(fu, PAV_cmd, PAV_cmdName, PAV_args, PAV_argNames, wDataOfs);
                            }
                        }
                    }
                }
            }
            return labeltext.ToString();
        }


        /// <summary>
        /// Description text built during one ProcessAutoVariables call and reused across calls.
        /// </summary>
        StringBuilder labeltext;
        /// <summary>
        /// Null until LoadCodeChunks runs; MakeViewLocalVars then adds no locals.
        /// </summary>
        public List<VMachChunk> CodeChunks;

        /// <summary>
        /// Picks the first chunk, in list order, with a range that holds the code address
        /// inclusively at both ends: for lo 0x100 and hi 0x1FF, the address 0x1FF matches and 0x200
        /// does not. Every variable of that chunk becomes a local watch at its offset.
        /// </summary>
        private void MakeViewLocalVars(uint vmach_CSIP, uint vmach_DPTR)
        {
            VMachChunk chunk = null;
            if (CodeChunks != null)
            {
                foreach (VMachChunk chk in CodeChunks)
                {
                    foreach (VMachChunk.ChunkRange crg in chk.Ranges)
                    {
                        if (vmach_CSIP >= crg.LoAddr && vmach_CSIP <= crg.HiAddr)
                        {
                            chunk = chk;
                            break;
                        }
                    }
                    if (chunk != null) break;
                }
            }

            if (chunk != null)
            {
                foreach (STVariable v in chunk.Variables)
                {
                    SetAutoVariableWatch(v.Nazwa, (ushort)v.fMemLocale.OffsetVaue, v.VarTypeAsString,
                                         ListViewVarEntry.MemKind.mkLocal, 2, vmach_DPTR);//Przekomplikować można zawsze...Ale to chyba musi tak być
                }
            }
        }
    }



    /// <summary>
    /// One row of the watch list: address, memory kind, name, display type, current and previous
    /// values, a use counter and the list view item showing it.
    /// </summary>
    public class ListViewVarEntry
    {
        public enum MemKind
        {
            /// <summary>
            /// mkFreezed entries are relative to the data pointer saved in ThereRefPtr when the
            /// watch was set; mkGlobal and mkLocal entries do not store one.
            /// </summary>
            mkGlobal = 0, mkLocal = 1, mkFreezed = 2
        }        

        public ListViewVarEntry(ushort vAddr, MemKind memtype, string VarlName)
        {
            AddrInDev = vAddr;
            MemType = memtype;
            VarLName = VarlName;
            useCounter = 3; //po kolejnym zmniejszeniu to bedzie 2 - czyli i tak powyzej :P
        }

        public ushort AddrInDev;
        /// <summary>
        /// Set only for mkFreezed entries, from the data pointer passed to SetAutoVariableWatch.
        /// </summary>
        public ushort ThereRefPtr;
        public MemKind MemType;
        public string VarLName;
        public string VarDispType;
        public string VarCurrVal;
        public string VarPrevVal;
        /// <summary>
        /// Set to 2 by every watch update in DebugInfoUtils and to 3 by the constructor.
        /// </summary>
        public int useCounter;
        public System.Windows.Forms.ListViewItem ListViewEntry;

        /// <summary>
        /// Copies every field except the list view item, which is left null so the copy is not
        /// bound to the row of the original.
        /// </summary>
        public ListViewVarEntry SelfDuplicate()
        {
            return new ListViewVarEntry(AddrInDev, MemType, VarLName)
            {
                ListViewEntry = null,
                ThereRefPtr = ThereRefPtr,
                useCounter = useCounter,
                VarCurrVal = VarCurrVal,
                VarDispType = VarDispType,
                VarPrevVal = VarPrevVal,
            };
        }
    }    

    /// <summary>
    /// One code chunk read from XML: the CSIP child elements give its code address ranges and the
    /// VAR child elements its local variables.
    /// </summary>
    public class VMachChunk
    {
        /// <summary>
        /// Nazwa typu VMChunk na potrzeby XMLa
        /// </summary>
        public string ChunkLName;

        /// <summary>
        /// Typ na potrzeby kodu VMachine (asembler)
        /// </summary>
        public string ChunkPName;

        public List<ChunkRange> Ranges;
        public List<STVariable> Variables;

        public VMachChunk(XmlElement ChunkCreateRoot)
        {
            ChunkLName = ChunkCreateRoot.GetAttribute("LType");
            ChunkPName = ChunkCreateRoot.GetAttribute("PType");

            Ranges = new List<ChunkRange>();
            Variables = new List<STVariable>();

            // The relative XPath selects direct children only; lo and hi are hexadecimal, so
            // lo="0100" gives 256, and a value that is not valid hex throws.
            foreach (XmlElement r in ChunkCreateRoot.SelectNodes("CSIP"))
            {
                if (r != null)
                    Ranges.Add(
                        new ChunkRange(
                            Convert.ToInt32(r.GetAttribute("lo"), 16),
                            Convert.ToInt32(r.GetAttribute("hi"), 16)));
            }

            foreach (XmlElement v in ChunkCreateRoot.SelectNodes("VAR"))
            {
                if (v != null)
                {
                    STVariable ve = new STVariable();
                    ve.Nazwa = v.GetAttribute("LName");
                    ve.fMemLocale = new STVarLocale();
                    // LAddr is a hexadecimal offset; MakeViewLocalVars casts it to ushort and uses
                    // it as the watch address.
                    ve.fMemLocale.OffsetVaue = Convert.ToInt32(v.GetAttribute("LAddr"), 16);
                    ve.VarTypeAsString = v.GetAttribute("LType");
                    Variables.Add(ve);
                }
            }
        }

        /// <summary>
        /// An inclusive address range; MakeViewLocalVars tests LoAddr &lt;= address &lt;= HiAddr.
        /// </summary>
        public struct ChunkRange
        {
            public int LoAddr;
            public int HiAddr;

            public ChunkRange(int l, int h)
            {
                LoAddr = l;
                HiAddr = h;
            }
        }
    }
}

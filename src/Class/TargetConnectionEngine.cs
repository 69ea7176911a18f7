/*
 * Drives a simulated run of a compiled project on the data source held in
 * GlobalDataSources.CurrentTarget and mirrors its watched variables. Start derives the .dcp and
 * .xcp paths from the project location, reads the cycle time from the .dcp, loads and runs the
 * program, and hooks the target's cycle-end, breakpoint and stopped events; Stop stops the target
 * and unhooks them. After cycles end, the values of the variables in CurrentData are read back
 * into their Value strings roughly once a second, or every cycle when the cycle is a second or
 * longer. SetCurrentTargetValue writes an edited string back under TargetAccessMutex, and a forms
 * timer on the refresh period only checks that the target is still online.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CPDev.ConfigManager;
using CPDev.Public;
using CPDev.SADlg;

namespace CPSim.Class
{
    public class TargetConnectionEngine
    {
        /// <summary>
        /// Callback through which Start and the timer tick pass their error messages to the owner.
        /// </summary>
        public delegate void ReportMessageDelegate(MessageNotifier notif);

        /// <summary>
        /// Raised with the target's own stop reason, forwarded by _currentTarget_OnStopped while
        /// the subscription made in Start is in place.
        /// </summary>
        public event StoppedEvent OnStopped;

        private Dictionary<string, Variable> _CurrentData;
        protected CPDev.Public.ICPSim_Target _currentTarget = null;

        /// <summary>
        /// Number of target cycles between two value refreshes. Start sets it from GetCycleMultiple
        /// before hooking the cycle-end handler, so the modulo in Target_OnCycleEnd never sees its
        /// initial 0.
        /// </summary>
        protected int _cycleTimeMultiple = 0;
        /// <summary>
        /// UI culture of the thread that built the engine, put back on whichever thread raises a
        /// breakpoint.
        /// </summary>
        protected System.Globalization.CultureInfo _cultureInfo = null;
        /// <summary>
        /// Counts every cycle end since the engine was created; Start does not reset it.
        /// </summary>
        protected int _cyclesCounter;
        protected System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// When false, Target_OnCycleEnd still counts cycles but reads no values.
        /// </summary>
        protected bool _updateValues = true;
        private List<ushort> _IgnoredBreakpoints;
        private ReportMessageDelegate ReportMessage;
        public int ActiveBreakpointNumber;
        public bool IgnoreAllBreakpoints = false;
        public bool ShowValues = false;
        /// <summary>
        /// Held by SetCurrentTargetValue across its task selection and the write that follows, so
        /// other code taking the same mutex cannot slip in between those two target calls.
        /// </summary>
        public Mutex TargetAccessMutex = new Mutex();

        protected string ProjectLocation;

        public TargetConnectionEngine(ReportMessageDelegate reportMessage, string sProjectLocation)
        {
            this.ReportMessage = reportMessage;
            this.ProjectLocation = sProjectLocation;
            this._cultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            ShowValues = true;
            IgnoredBreakpoints = new List<ushort>();
            CurrentData = new Dictionary<string, Variable>();
        }

        public Dictionary<string, Variable> CurrentData
        {
            get
            {
                return _CurrentData;
            }
            private set
            {
                _CurrentData = value;
            }
        }
        public List<ushort> IgnoredBreakpoints
        {
            get
            {
                return _IgnoredBreakpoints;
            }
            private set
            {
                _IgnoredBreakpoints = value;
            }
        }

        /// <summary>
        /// Reads v's raw value at v.Address with the accessor sized for its type, formats it as a
        /// decimal string, stores it in v.Value and returns it. Signed types reinterpret the
        /// unsigned raw value: a byte of 255 read as Int8 becomes "-1", a word of 65535 read as
        /// Int16 becomes "-1". Types not listed give an empty string.
        /// </summary>
        public string GetCurrentTargetValue(Variable v)
        {
            // A new NumberFormatInfo has culture-independent symbols, so Real values use '.' as
            // the decimal point, as the invariant LongReal format does and as
            // SetCurrentTargetValue expects when it parses them back.
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalDigits = 6;

            switch ((ProcDCP.CPTypes)v.Type)
            {
                // Hex and Oct kinds share the unsigned path, so their string is decimal as well.
                case ProcDCP.CPTypes.Oct8:
                case ProcDCP.CPTypes.Hex8:
                case ProcDCP.CPTypes.Byte:
                    v.Value = this._currentTarget.GetDataByte(v.Address).ToString();
                    break;

                case ProcDCP.CPTypes.Int8:
                    v.Value = ((sbyte)this._currentTarget.GetDataByte(v.Address)).ToString();
                    break;

                case ProcDCP.CPTypes.Int16:
                    Int16 s16 = (Int16)(_currentTarget.GetDataWord(v.Address));
                    v.Value = s16.ToString();
                    break;

                case ProcDCP.CPTypes.Uint16:
                case ProcDCP.CPTypes.Word:
                    v.Value = this._currentTarget.GetDataWord(v.Address).ToString();
                    break;

                case ProcDCP.CPTypes.Uint32:
                case ProcDCP.CPTypes.Hex32:
                case ProcDCP.CPTypes.Oct32:
                case ProcDCP.CPTypes.DWord:
                case ProcDCP.CPTypes.Time:
                    v.Value = this._currentTarget.GetDataDWord(v.Address).ToString();
                    break;

                case ProcDCP.CPTypes.Int32:
                // Date is read as a signed 32-bit value, unlike Time, which takes the unsigned
                // path above.
                case ProcDCP.CPTypes.Date:
                    v.Value = ((Int32)this._currentTarget.GetDataDWord(v.Address)).ToString();
                    break;

                case ProcDCP.CPTypes.Uint64:
                case ProcDCP.CPTypes.Hex64:
                case ProcDCP.CPTypes.Oct64:
                    v.Value = this._currentTarget.GetDataLWord(v.Address).ToString();
                    break;

                case ProcDCP.CPTypes.Int64:
                    v.Value = ((Int64)this._currentTarget.GetDataLWord(v.Address)).ToString();
                    break;

                case ProcDCP.CPTypes.Real:
                    v.Value = this._currentTarget.GetDataReal(v.Address).ToString(nfi);
                    break;

                case ProcDCP.CPTypes.LongReal:
                    v.Value = this._currentTarget.GetDataLReal(v.Address).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    break;

                default:
                    v.Value = "";
                    break;

            }

            return v.Value;
        }

        /// <summary>
        /// Parses v.Value according to v.Type and writes it to the target at v.Address after
        /// selecting v.Task's task, the inverse of GetCurrentTargetValue. Signed inputs are cast to
        /// their unsigned width, so "-1" for Int16 writes 65535. If parsing fails, v.Task is null
        /// or the target throws, the exception is swallowed and nothing further is written; the
        /// mutex is released in finally either way, and unlisted types write nothing.
        /// </summary>
        public void SetCurrentTargetValue(Variable v)
        {
            try
            {
                TargetAccessMutex.WaitOne();

                _currentTarget.SelectTask(v.Task.ID);

                switch ((ProcDCP.CPTypes)v.Type)
                {
                    case ProcDCP.CPTypes.Oct8:
                    case ProcDCP.CPTypes.Hex8:
                    case ProcDCP.CPTypes.Byte:
                        _currentTarget.SetDataByte(v.Address, Byte.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Int8:
                        _currentTarget.SetDataByte(v.Address, (Byte)SByte.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Int16:
                        _currentTarget.SetDataWord(v.Address, (UInt16)Int16.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Uint16:
                    case ProcDCP.CPTypes.Word:
                        _currentTarget.SetDataWord(v.Address, UInt16.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Uint32:
                    case ProcDCP.CPTypes.Hex32:
                    case ProcDCP.CPTypes.Oct32:
                    case ProcDCP.CPTypes.DWord:
                    case ProcDCP.CPTypes.Time:
                        _currentTarget.SetDataDWord(v.Address, UInt32.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Int32:
                    case ProcDCP.CPTypes.Date:
                        _currentTarget.SetDataDWord(v.Address, (UInt32)Int32.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Uint64:
                    case ProcDCP.CPTypes.Hex64:
                    case ProcDCP.CPTypes.Oct64:
                        _currentTarget.SetDataLWord(v.Address, UInt64.Parse(v.Value));
                        break;

                    case ProcDCP.CPTypes.Int64:
                        _currentTarget.SetDataLWord(v.Address, (UInt64)Int64.Parse(v.Value));
                        break;

                    // Real and LongReal are parsed with invariant formatting, so '.' is the
                    // decimal separator whatever the UI culture.
                    case ProcDCP.CPTypes.Real:
                        _currentTarget.SetDataReal(v.Address, Single.Parse(v.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                        break;

                    case ProcDCP.CPTypes.LongReal:
                        _currentTarget.SetDataLReal(v.Address, Double.Parse(v.Value, System.Globalization.NumberFormatInfo.InvariantInfo));
                        break;
                }
            }
            catch
            {
            }

            finally
            {
                TargetAccessMutex.ReleaseMutex();
            }

        }

        /// <summary>
        /// Handler for the target's cycle-end event, hooked by Start. With a multiple of 10, values
        /// are read on counts 0, 10, 20 and so on, so the watched variables are not read on every
        /// cycle.
        /// </summary>
        protected void Target_OnCycleEnd()
        {
            if (_updateValues)
            {
                if (this._cyclesCounter % this._cycleTimeMultiple == 0)
                {
                    foreach (KeyValuePair<string, Variable> kvp in this.CurrentData)
                    {
                        GetCurrentTargetValue(kvp.Value);
                    }
                }
            }

            this._cyclesCounter++;
        }

        /// <summary>
        /// Restores the captured UI culture on the raising thread and records the command value as
        /// the active breakpoint number; the address is not used.
        /// </summary>
        protected void Target_OnBreakpoint(uint address, ushort command)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = _cultureInfo;
            ActiveBreakpointNumber = command;
        }

        /// <summary>
        /// Returns false after reporting through ReportMessage when the .dcp or .xcp is missing,
        /// the cycle time is 0 or there is no current target, and returns false without a message
        /// when the loaded program's CRC reads 0xFFFF. On success the target runs, the timer ticks
        /// and every watched variable holds a fresh value.
        /// </summary>
        public bool Start()
        {
            string fileLocation;
            string dcpFilePath;
            string xcpFilePath;

            GetDcpXcpPaths(out fileLocation, out dcpFilePath, out xcpFilePath);

            if ((string.IsNullOrEmpty(fileLocation)) || (!File.Exists(dcpFilePath)) || (!File.Exists(xcpFilePath)))
            {
                this.ReportMessage.Invoke(new MessageNotifier(MessageNotifier.mnType.ERROR, string.Format("{0}: {1}", CPSimStrings.strErrorLoadingFile, fileLocation)));
                return false;
            }


            XmlDocument dcp = new XmlDocument();
            dcp.Load(dcpFilePath);

            // A zero cycle is turned away here, before GetCycleMultiple, whose loop only ends for
            // a cycle above 0.
            uint cycle = GetCycleTime(dcp);
            if (cycle <= 0)
            {
                this.ReportMessage.Invoke(new MessageNotifier(MessageNotifier.mnType.ERROR, string.Format("{0}", CPSimStrings.strErrorLoadingFile)));
                return false;
            }

            this._cycleTimeMultiple = GetCycleMultiple(cycle);

            this._currentTarget = GlobalDataSources.CurrentTarget;

            if (_currentTarget == null)
            {
                this.ReportMessage.Invoke(new MessageNotifier(MessageNotifier.mnType.ERROR, CPSimStrings.strCouldnotLoadCurrentDataSource));
                return false;
            }

            byte streamType = 0x45;

            // The Size of the data memory map file in the .dcp is passed to LoadProgram along with
            // the .xcp path.
            XmlNode node = dcp.SelectSingleNode("/" + ConfigManager.ROM.gCPDevRootConst + "/TARGET/MEMORY_MAP[@Type='data']/file");
            int size = int.Parse(node.Attributes["Size"].Value);

            // Hooked before loading, so any stop reported from then on reaches OnStopped; Stop
            // removes it.
            _currentTarget.OnStopped += new StoppedEvent(_currentTarget_OnStopped);
            this._currentTarget.LoadProgram(xcpFilePath, size);

            if (this._currentTarget.GetProgramCRC() == 0xFFFF)
            {
                return false;
            }

            this._currentTarget.SetTaskCycle(cycle, 1);
            this._currentTarget.OnCycleEnd += new CPDev.Public.CycleEndEvent(Target_OnCycleEnd);
            this._currentTarget.OnBreakpoint += new CPDev.Public.BreakpointEvent(Target_OnBreakpoint);
            this._currentTarget.Run(streamType);

            // The timer period equals the refresh period: a 100 ms cycle gives multiple 10 and a
            // 1000 ms interval, a 300 ms cycle gives multiple 4 and 1200 ms.
            this._timer.Interval = (int)cycle * this._cycleTimeMultiple;
            this._timer.Enabled = true;
            // Stop removes this Tick handler, so repeated Start and Stop pairs do not stack
            // handlers.
            this._timer.Tick += new EventHandler(SimulationTimer_Tick);
            this._timer.Start();
            // Each run begins with no breakpoint ignored.
            IgnoreAllBreakpoints = false;
            IgnoredBreakpoints.Clear();

            // Reads all watched variables once so they hold values right after starting, without
            // waiting for the first refresh.
            foreach (KeyValuePair<string, Variable> kvp in this.CurrentData)
            {
                GetCurrentTargetValue(kvp.Value);
            }

            return true;
        }

        private void _currentTarget_OnStopped(int reason)
        {
            if (OnStopped != null)
            {
                OnStopped(reason);
            }
        }

        /// <summary>
        /// Stops the timer and the target, then takes back the handlers that Start added, so a
        /// later Start, of this engine or another on the same target, adds them once.
        /// </summary>
        public void Stop()
        {
            this._timer.Stop();
            this._timer.Tick -= new EventHandler(SimulationTimer_Tick);

            if (this._currentTarget != null)
            {
                this._currentTarget.Stop();
                this._currentTarget.OnStopped -= new StoppedEvent(_currentTarget_OnStopped);
                this._currentTarget.OnCycleEnd -= new CPDev.Public.CycleEndEvent(Target_OnCycleEnd);
                this._currentTarget.OnBreakpoint -= new CPDev.Public.BreakpointEvent(Target_OnBreakpoint);
            }
        }

        /// <summary>
        /// Builds both paths by swapping the extension of the project location: dir/plant.prj gives
        /// dir/plant.dcp and dir/plant.xcp. With an empty location both paths stay empty, which
        /// Start reports as a load error.
        /// </summary>
        private void GetDcpXcpPaths(out string fileLocation, out string dcpFilePath, out string xcpFilePath)
        {
            fileLocation = this.ProjectLocation;
            dcpFilePath = string.Empty;
            xcpFilePath = string.Empty;

            if (!string.IsNullOrEmpty(fileLocation))
            {
                string p = Path.Combine(Path.GetDirectoryName(fileLocation), Path.GetFileNameWithoutExtension(fileLocation));

                dcpFilePath = p + ".dcp";
                xcpFilePath = p + ".xcp";
            }
        }

        /// <summary>
        /// Returns the task's cycle in milliseconds, or 0 when the .dcp has no TASK node. A Cycle
        /// of 5 with unit "s" gives 5000, with "ms" it gives 5. An event-driven task (LoopType "1")
        /// or any other unit keeps the 1000 ms default, and a Cycle of 0 in ms or s gives 0, which
        /// Start rejects.
        /// </summary>
        private uint GetCycleTime(XmlDocument dcpDocument)
        {
            uint cycle = 1000;
            XmlNode taskNode = dcpDocument.SelectSingleNode(ConfigManager.ROM.gCPDevRootConst + "/TARGET/TASKS/TASK");

            if (taskNode == null)
            {
                return 0;
            }

            bool bEvent = taskNode.Attributes["LoopType"].Value == "1" ? true : false;
            string unit = taskNode.Attributes["CycleUnit"].Value;
            uint realCycle = System.Convert.ToUInt32(taskNode.Attributes["Cycle"].Value);

            if (bEvent == false)
            {
                switch (unit)
                {
                    case "ms":
                        cycle = realCycle;
                        break;

                    case "s":
                        cycle = realCycle * 1000;
                        break;
                    default:
                        break;
                }
            }

            return cycle;
        }

        /// <summary>
        /// Counts how many cycles make up at least one second: starting at 1, it adds one for each
        /// multiple of cycle below 1000. For cycle 250, i takes 250, 500 and 750, giving 4; for a
        /// cycle of 1000 or more the loop never runs and the result is 1. The cycle must be above
        /// 0.
        /// </summary>
        private int GetCycleMultiple(uint cycle)
        {
            int mul = 1;
            for (uint i = cycle; i < 1000; i += cycle)
            {
                mul++;
            }

            return mul;
        }
        #region Timer_Events

        /// <summary>
        /// Each tick while the target is offline reports a cannot-connect error, so the message
        /// repeats once per period until Stop.
        /// </summary>
        protected void SimulationTimer_Tick(Object sender, EventArgs e)
        {
            if (_currentTarget.IsOnLine() == false)
            {
                this.ReportMessage.Invoke(new MessageNotifier(MessageNotifier.mnType.ERROR, CPSimStrings.strCannotConnect));
            }
        }
        #endregion
    }
}

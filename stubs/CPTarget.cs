// STAND-IN, not the real virtual machine target. The VM interpreter lies outside this project
// and cannot be had here. This class holds the program and the data memory and keeps the task
// cycle, but does not execute VM instructions: the data memory changes only through the
// SetData* calls and RestoreState/ResetState.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using CPDev.Public;

namespace CPSimulation
{
    /// <summary>
    /// Cycles on the thread that created it (a WinForms timer), so every event arrives on the
    /// thread the windows use. Strings are stored as a length byte followed by one byte per
    /// character (Latin-1), at most 255 characters.
    /// </summary>
    public class CPTarget : ICPSim_Target, ICPSim_DebuggingTarget
    {
        private byte[] program;
        private byte[] data = new byte[0];
        private Timer timer = new Timer();
        private bool running;
        private bool paused;
        // inCycle: OnCycleStart was raised and OnCycleEnd not yet; skipEvents: the command at pc
        // was already announced before a pause and now runs without new events.
        private bool inCycle;
        private bool skipEvents;
        private bool inTick;
        private uint pc;
        private uint cycleStart;
        private ushort debugMode;
        private List<uint> breakpoints = new List<uint>();
        private ushort xpNumber;

        public event BreakpointEvent OnBreakpoint;
        public event CodeErrorEvent OnCodeError;
        public event CycleEndEvent OnCycleEnd;
        public event CycleStartEvent OnCycleStart;
        public event PreCommandEvent OnPreCommand;
        public event StoppedEvent OnStopped;

        public CPTarget()
        {
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public string Name
        {
            get { return "CPTarget (stand-in)"; }
        }

        public Version VersionInfo
        {
            get { return new Version(1, 0); }
        }

        public void Configure()
        {
        }

        public string GenerateReport()
        {
            return string.Format("{0}: program {1} bytes, CRC {2:X4}, data {3} bytes, {4}", Name,
                program == null ? 0 : program.Length, GetProgramCRC(), data.Length, GetTaskState());
        }

        public bool GetCapability(string cap)
        {
            return cap == "SupportsBreakpoints";
        }

        #region Program and cycle

        /// <summary>
        /// Reads the program bytes and makes a zeroed data memory; returns 0, or -1 when the file
        /// cannot be read (nothing is loaded then).
        /// </summary>
        public int LoadProgram(string sProgramName, int datasize)
        {
            Halt();
            data = new byte[Math.Max(datasize, 0)];
            try
            {
                program = File.ReadAllBytes(sProgramName);
                return 0;
            }
            catch (Exception)
            {
                program = null;
                return -1;
            }
        }

        /// <summary>
        /// CRC-16 (init 0xFFFF, reflected polynomial 0xA001) of the loaded bytes; 0xFFFF when
        /// nothing is loaded.
        /// </summary>
        public ushort GetProgramCRC()
        {
            ushort crc = 0xFFFF;
            if (program == null)
                return crc;
            foreach (byte b in program)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        public bool IsOnLine()
        {
            return program != null;
        }

        public void SetTaskCycle(uint cycle, int task)
        {
            timer.Interval = (int)Math.Max(cycle, 1);
        }

        public void SetCycleStart(uint addr, int task)
        {
            cycleStart = addr;
        }

        /// <summary>
        /// Starts cycling; the mode byte is not used.
        /// </summary>
        public int Run(byte mode)
        {
            if (program == null)
                return -1;
            running = true;
            paused = false;
            timer.Start();
            return 0;
        }

        /// <summary>
        /// Pausing inside an event handler stops the cycle at that point; after Pause(false) the
        /// next tick goes on from there.
        /// </summary>
        public int Pause(bool bPause)
        {
            paused = bPause;
            return 0;
        }

        public int Stop()
        {
            Halt();
            if (OnStopped != null)
                OnStopped(0);
            return 0;
        }

        private void Halt()
        {
            timer.Stop();
            running = paused = inCycle = false;
            pc = cycleStart;
        }

        public VMTaskState GetTaskState()
        {
            if (!running)
                return VMTaskState.Stopped;
            return paused ? VMTaskState.Paused : VMTaskState.Running;
        }

        public uint GetExecutingIP()
        {
            return pc;
        }

        /// <summary>
        /// There is nothing to accelerate; always false.
        /// </summary>
        public bool Accelerate(bool on)
        {
            return false;
        }

        public int SelectTask(int task)
        {
            return 0;
        }

        /// <summary>
        /// One tick runs one cycle, or the rest of a cycle that a pause had stopped.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Handlers may pump messages (Application.DoEvents) while a tick is running.
            if (inTick || !running || paused)
                return;
            inTick = true;
            try
            {
                if (!inCycle)
                {
                    inCycle = true;
                    pc = cycleStart;
                    skipEvents = false;
                    if (OnCycleStart != null)
                        OnCycleStart();
                    if (paused || !running)
                        return;
                }
                if (!Walk() || !running)
                    return;
                inCycle = false;
                if (OnCycleEnd != null)
                    OnCycleEnd();
            }
            finally
            {
                inTick = false;
            }
        }

        /// <summary>
        /// While a stepping mode (any bit but bit 0, cycle by cycle) is set or a breakpoint
        /// exists, moves pc over every program address: OnPreCommand before each command in a
        /// stepping mode, OnBreakpoint (command 0) at a breakpoint. Returns false when a handler
        /// paused the target; pc then stays at that address.
        /// </summary>
        private bool Walk()
        {
            bool stepping = (debugMode & ~1) != 0;
            if (!stepping && breakpoints.Count == 0)
                return true;
            for (; pc < program.Length; pc++)
            {
                if (skipEvents)
                {
                    skipEvents = false;
                    continue;
                }
                if (stepping && OnPreCommand != null)
                    OnPreCommand(pc, program[pc]);
                if (!paused && breakpoints.Contains(pc) && OnBreakpoint != null)
                    OnBreakpoint(pc, 0);
                if (paused || !running)
                {
                    skipEvents = true;
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Data memory

        public byte GetDataByte(uint addr)
        {
            return data[addr];
        }

        public ushort GetDataWord(uint addr)
        {
            return BitConverter.ToUInt16(GetData(null, addr, 2), 0);
        }

        public uint GetDataDWord(uint addr)
        {
            return BitConverter.ToUInt32(GetData(null, addr, 4), 0);
        }

        public ulong GetDataLWord(uint addr)
        {
            return BitConverter.ToUInt64(GetData(null, addr, 8), 0);
        }

        public float GetDataReal(uint addr)
        {
            return BitConverter.ToSingle(GetData(null, addr, 4), 0);
        }

        public double GetDataLReal(uint addr)
        {
            return BitConverter.ToDouble(GetData(null, addr, 8), 0);
        }

        public string GetDataString(uint addr)
        {
            return Encoding.GetEncoding(28591).GetString(data, (int)addr + 1, data[addr]);
        }

        public void SetDataByte(uint addr, byte val)
        {
            data[addr] = val;
        }

        public void SetDataWord(uint addr, ushort val)
        {
            SetBytes(addr, BitConverter.GetBytes(val));
        }

        public void SetDataDWord(uint addr, uint val)
        {
            SetBytes(addr, BitConverter.GetBytes(val));
        }

        public void SetDataLWord(uint addr, ulong val)
        {
            SetBytes(addr, BitConverter.GetBytes(val));
        }

        public void SetDataReal(uint addr, float val)
        {
            SetBytes(addr, BitConverter.GetBytes(val));
        }

        public void SetDataLReal(uint addr, double val)
        {
            SetBytes(addr, BitConverter.GetBytes(val));
        }

        public void SetDataString(uint addr, string val)
        {
            byte[] chars = Encoding.GetEncoding(28591).GetBytes(val);
            byte[] bytes = new byte[Math.Min(chars.Length, 255) + 1];
            bytes[0] = (byte)(bytes.Length - 1);
            Array.Copy(chars, 0, bytes, 1, bytes.Length - 1);
            SetBytes(addr, bytes);
        }

        // Little-endian, as BitConverter gives on the machines this runs on.
        private void SetBytes(uint addr, byte[] bytes)
        {
            Array.Copy(bytes, 0, data, addr, bytes.Length);
        }

        #endregion

        #region State

        public void ProvideVariableLookup(GetVariableAtAddress lookupFunc)
        {
        }

        /// <summary>
        /// Zeroes the data memory.
        /// </summary>
        public void ResetState()
        {
            Array.Clear(data, 0, data.Length);
        }

        /// <summary>
        /// Writes the data memory as &lt;DataMemory&gt; holding its bytes in Base64.
        /// </summary>
        public bool SaveState(XmlWriter writer)
        {
            writer.WriteElementString("DataMemory", Convert.ToBase64String(data));
            return true;
        }

        /// <summary>
        /// Reads what SaveState wrote, from the node itself or one below it; false when there is
        /// no DataMemory element or its content is not Base64.
        /// </summary>
        public bool RestoreState(XPathNavigator node)
        {
            XPathNavigator mem = node.Name == "DataMemory" ? node : node.SelectSingleNode(".//DataMemory");
            if (mem == null)
                return false;
            try
            {
                data = Convert.FromBase64String(mem.Value);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public void SetXPNr(ushort XPnr)
        {
            xpNumber = XPnr;
        }

        public ushort GetXPNumber()
        {
            return xpNumber;
        }

        #endregion

        #region Debugging

        /// <summary>
        /// Bit 0 is cycle by cycle, the others are stepping modes; 0 also clears all breakpoints.
        /// Returns the mode set.
        /// </summary>
        public uint SetDebuggingMode(ushort mode)
        {
            debugMode = mode;
            if (mode == 0)
                breakpoints.Clear();
            return mode;
        }

        public void SetBreakpoint(uint addr)
        {
            AddBreakpoint(addr);
        }

        public void AddBreakpoint(uint address)
        {
            if (!breakpoints.Contains(address))
                breakpoints.Add(address);
        }

        public void RemoveBreakpoint(uint address)
        {
            breakpoints.Remove(address);
        }

        public uint[] GetBreakpoints()
        {
            return breakpoints.ToArray();
        }

        /// <summary>
        /// One task with no data offset.
        /// </summary>
        public VMRegisters GetRegisters(string task)
        {
            VMRegisters r = new VMRegisters();
            r.wProgramCounter = pc;
            r.cycleStartAdr = cycleStart;
            return r;
        }

        /// <summary>
        /// Nothing is executed, so both stacks are empty.
        /// </summary>
        public uint[] GetStack(string task, StackTypes stackType)
        {
            return new uint[0];
        }

        /// <summary>
        /// A copy of the data memory from address, cut at its end.
        /// </summary>
        public byte[] GetData(string task, uint address, uint size)
        {
            byte[] bytes = new byte[Math.Min(size, (uint)Math.Max(data.Length - address, 0))];
            Array.Copy(data, address, bytes, 0, bytes.Length);
            return bytes;
        }

        #endregion
    }
}

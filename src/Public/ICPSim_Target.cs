/*
 * Declares the contract between the simulator's windows and a target that runs a control program:
 * event delegates, task state and stack kinds, a register set, and interfaces for running,
 * debugging and hosting tool strip items. A target raises the events declared with the delegates
 * here, and callers read or write its data memory by address through typed accessors.
 * GlobalDataSources gives every window one shared place to reach the current target.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace CPDev.Public
{
    public delegate void CycleStartEvent();
    public delegate void CycleEndEvent();
    public delegate void BreakpointEvent(uint address, ushort command);
    public delegate void PreCommandEvent(uint address, ushort command);
    public delegate void StoppedEvent(int reason);
    public delegate void CodeErrorEvent(uint address, int code);
    /// <summary>
    /// Maps a data address to text; a target receives such a function through
    /// ProvideVariableLookup.
    /// </summary>
    public delegate string GetVariableAtAddress(uint address);

    /// <summary>
    /// GetTaskState reports one of these three values.
    /// </summary>
    public enum VMTaskState { Stopped, Running, Paused }

    public enum StackTypes { CallStack, DataStack }

    /// <summary>
    /// Registers of a virtual machine task.
    /// </summary>
    public struct VMRegisters
    {
        /// <summary>
        /// A snapshot of one task's registers, as GetRegisters returns it for the task named.
        /// </summary>
        public uint wProgramCounter;
        public uint wDataOfs;
        public uint cycleStartAdr;
    }

    /// <summary>
    /// A target that runs a loaded control program: program loading, cycle control and data
    /// memory access.
    /// </summary>
    public interface ICPSim_Target
    {
        string Name { get; }
        Version VersionInfo { get; }

        event BreakpointEvent OnBreakpoint;
        event CodeErrorEvent OnCodeError;
        event CycleEndEvent OnCycleEnd;
        event CycleStartEvent OnCycleStart;
        event PreCommandEvent OnPreCommand;
        event StoppedEvent OnStopped;

        void Configure();
        string GenerateReport();
        bool GetCapability(string cap);

        /// <summary>
        /// Each getter and setter reads or writes at a data address a value as wide as its C# type:
        /// 1 byte for byte, 2 for ushort, 4 for uint and float, 8 for ulong and double.
        /// </summary>
        byte GetDataByte(uint addr);
        ushort GetDataWord(uint addr);
        uint GetDataDWord(uint addr);
        ulong GetDataLWord(uint addr);
        float GetDataReal(uint addr);
        double GetDataLReal(uint addr);
        string GetDataString(uint addr);
        void SetDataByte(uint addr, byte val);
        void SetDataWord(uint addr, ushort val);
        void SetDataDWord(uint addr, uint val);
        void SetDataLWord(uint addr, ulong val);
        void SetDataReal(uint addr, float val);
        void SetDataLReal(uint addr, double val);
        void SetDataString(uint addr, string data);

        ushort GetProgramCRC();
        bool IsOnLine();
        int LoadProgram(string sProgramName, int datasize);
        int Pause(bool bPause);
        void ProvideVariableLookup(GetVariableAtAddress lookupFunc);
        void ResetState();
        /// <summary>
        /// RestoreState reads from an XPathNavigator node, while SaveState writes through an
        /// XmlWriter; both report success as a bool.
        /// </summary>
        bool RestoreState(XPathNavigator node);
        bool SaveState(XmlWriter writer);
        int Run(byte mode);
        int SelectTask(int task);
        void SetBreakpoint(uint addr);
        void SetCycleStart(uint addr, int task);
        void SetTaskCycle(uint cycle, int task);
        int Stop();
        uint GetExecutingIP();
        bool Accelerate(bool on);
        VMTaskState GetTaskState();
        void SetXPNr(ushort XPnr);
        ushort GetXPNumber();
    }

    /// <summary>
    /// Debugging access to a target: stepping mode, registers, stacks, memory and breakpoints.
    /// </summary>
    public interface ICPSim_DebuggingTarget
    {
        uint SetDebuggingMode(ushort mode);
        VMRegisters GetRegisters(string task);
        uint[] GetStack(string task, StackTypes stackType);
        byte[] GetData(string task, uint address, uint size);
        void AddBreakpoint(uint address);
        void RemoveBreakpoint(uint address);
        uint[] GetBreakpoints();
    }

    /// <summary>
    /// The application's main window, which hosts the tool strip items of its child windows.
    /// </summary>
    public interface ICPDevAppMainWindow
    {
        void AddItemToToolStrip(ToolStripItem item);
        void RemoveItemFromToolStrip(ToolStripItem item);
    }

    /// <summary>
    /// The data sources shared by the application's windows.
    /// </summary>
    public static class GlobalDataSources
    {
        /// <summary>
        /// A static field that holds null until some code assigns it; every window reading it sees
        /// the same target.
        /// </summary>
        public static ICPSim_Target CurrentTarget;
    }
}

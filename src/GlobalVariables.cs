/*
 * Declares the connection events, the step-debugging modes and the interface through which a
 * debugging host starts, pauses and queries a simulation and looks up its variables.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CPSim
{
    public delegate void ConnectedEvent();
    public delegate void DisconnectedEvent();
    /// <summary>
    /// Each mode is its own bit, so modes combine: CycleByCycle is 1, StepInto 2, StepOut 4,
    /// StepOver 8, StepByStep 16.
    /// </summary>
    [Flags]
    public enum StepDebugMode
    {
        None = 0,
        StepInto = 1 << 1,
        StepOver = 1 << 3,
        StepOut = 1 << 2,
        StepByStep = 1 << 4,
        CycleByCycle = 1 << 0,
    };

    public interface IDebuggingHost
    {
        event ConnectedEvent OnConnected;
        event DisconnectedEvent OnDisconnected;
        void StartSimulation();
        void StartSimulation(byte mode);
        void PauseSimulation(Boolean pause);
        Boolean TargetRunning();
        Variable GetVariable(uint address);
        Variable GetVariable(string name);
        IEnumerable<Variable> GetVariables(string pattern);
        uint GetCurrentDataOffset();
    }
}

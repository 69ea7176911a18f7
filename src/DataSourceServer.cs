/*
 * Exposes the simulator's current target through a MarshalByRefObject, so that other processes or
 * application domains can use it by reference. Every ICPSim_Target member is forwarded to the
 * target taken from the main form when the server is built. The server also subscribes to the
 * target's cycle-start and cycle-end events and relays them to its own subscribers, dropping any
 * subscriber whose handler throws. A null lifetime lease keeps the remoted object from expiring,
 * and ICPTargetCollection gives a string-keyed dictionary of targets.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using CPDev.Public;

namespace CPSim
{
    public class DataSourceServer : MarshalByRefObject, CPDev.Public.ICPSim_Target
    {
        /// <summary>
        /// Set from the form's current target in the constructor. A later change of the form's
        /// target does not reach this server unless this field is assigned again.
        /// </summary>
        public CPDev.Public.ICPSim_Target Target;

        /// <summary>
        /// Must be built after the form has a current target, because the constructor dereferences
        /// it at once to subscribe.
        /// </summary>
        public DataSourceServer()
        {
            Target = Form1.CPSimForm.VMCurrentTarget;
            // The target keeps a reference to this server through these delegates. Nothing in this
            // class unsubscribes, so the server receives events for as long as the target raises
            // them.
            Target.OnCycleEnd +=new CPDev.Public.CycleEndEvent(Target_OnCycleEnd);
            Target.OnCycleStart += new CPDev.Public.CycleStartEvent(Target_OnCycleStart);
        }

        /// <summary>
        /// Relays the target's cycle event to each remote subscriber in turn. A throwing or
        /// disconnected subscriber is dropped, so it cannot break the target's own cycle nor keep
        /// the later subscribers from the event.
        /// </summary>
        void Target_OnCycleStart()
        {
            // GetInvocationList returns a copy, so removing a failed handler inside the loop does
            // not disturb the iteration.
            if (OnCycleStart != null)
                foreach (CPDev.Public.CycleStartEvent handler in OnCycleStart.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch(Exception ex)
                    {
                        OnCycleStart -= handler;
                    }
                }
        }

        /// <summary>
        /// Uses the same relay and drop rule as Target_OnCycleStart, for cycle-end subscribers.
        /// </summary>
        void Target_OnCycleEnd()
        {
            if (OnCycleEnd != null)
                foreach (CPDev.Public.CycleEndEvent handler in OnCycleEnd.GetInvocationList())
                {
                    try
                    {
                        handler();
                    }
                    catch (Exception ex)
                    {
                        OnCycleEnd -= handler;
                    }
                }
        }
        
        /// <summary>
        /// Returning null gives the remoted object an infinite lease, so .NET Remoting does not
        /// disconnect it after idle time. Marking the method sealed keeps subclasses from changing
        /// that.
        /// </summary>
        public sealed override object InitializeLifetimeService()
		{ 
	        return null;
		}

        #region ICPSim_Target Members

        public void Configure()
        {
            Target.Configure();
        }

        public string GenerateReport()
        {
            return Target.GenerateReport();
        }

        public bool GetCapability(string cap)
        {
            return Target.GetCapability(cap);
        }

        /// <summary>
        /// Each data accessor passes the address straight to the target, and any range check
        /// happens there, not in this class.
        /// </summary>
        public byte GetDataByte(uint addr)
        {
            return Target.GetDataByte(addr);
        }

        public ushort GetDataWord(uint addr)
        {
            return Target.GetDataWord(addr);
        }

        public uint GetDataDWord(uint addr)
        {
            return Target.GetDataDWord(addr);
        }

        public double GetDataLReal(uint addr)
        {
            return Target.GetDataLReal(addr);
        }

        public ulong GetDataLWord(uint addr)
        {
            return Target.GetDataLWord(addr);
        }

        public float GetDataReal(uint addr)
        {
            return Target.GetDataReal(addr);
        }

        public ushort GetProgramCRC()
        {
            return Target.GetProgramCRC();
        }

        public bool IsOnLine()
        {
            return Target.IsOnLine();
        }

        public int LoadProgram(string sProgramName, int datasize)
        {
            return Target.LoadProgram(sProgramName, datasize);
        }

        public string Name
        {
            get { return Target.Name; }
        }

        public event CPDev.Public.BreakpointEvent OnBreakpoint;

        public event CPDev.Public.CodeErrorEvent OnCodeError;

        public event CPDev.Public.CycleEndEvent OnCycleEnd;

        public event CPDev.Public.CycleStartEvent OnCycleStart;

        public event CPDev.Public.PreCommandEvent OnPreCommand;

        public event CPDev.Public.StoppedEvent OnStopped;
        
        public int Pause(bool bPause)
        {
            return Target.Pause(bPause);
        }

        public void ProvideVariableLookup(CPDev.Public.GetVariableAtAddress lookupFunc)
        {
            Target.ProvideVariableLookup(lookupFunc);
        }

        public void ResetState()
        {
            Target.ResetState();
        }

        public bool RestoreState(XPathNavigator node)
        {
            return Target.RestoreState(node);
        }

        public int Run(byte mode)
        {
            return Target.Run(mode);
        }

        public bool SaveState(XmlWriter writer)
        {
            return Target.SaveState(writer);
        }

        public int SelectTask(int task)
        {
            return Target.SelectTask(task);
        }

        public void SetBreakpoint(uint addr)
        {
            Target.SetBreakpoint(addr);
        }

        public void SetCycleStart(uint addr, int task)
        {
            Target.SetCycleStart(addr, task);
        }

        public void SetDataByte(uint addr, byte val)
        {
            Target.SetDataByte(addr, val);
        }

        public void SetDataDWord(uint addr, uint val)
        {
            Target.SetDataDWord(addr, val);
        }

        public void SetDataLReal(uint addr, double val)
        {
            Target.SetDataLReal(addr, val);
        }

        public void SetDataLWord(uint addr, ulong val)
        {
            Target.SetDataLWord(addr, val);
        }

        public void SetDataReal(uint addr, float val)
        {
            Target.SetDataReal(addr, val);
        }

        public void SetDataWord(uint addr, ushort val)
        {
            Target.SetDataWord(addr, val);
        }

        public void SetTaskCycle(uint cycle, int task)
        {
            Target.SetTaskCycle(cycle, task);
        }

        public int Stop()
        {
            return Target.Stop();
        }

        public Version VersionInfo
        {
            get { return Target.VersionInfo; }
        }

        public uint GetExecutingIP()
        {
            return Target.GetExecutingIP();
        }

        public bool Accelerate(bool on)
        {
            return Target.Accelerate(on);
        }

        public VMTaskState GetTaskState()
        {
            return Target.GetTaskState();
        }

        public string GetDataString(uint addr)
        {
            return Target.GetDataString(addr);
        }

        public void SetDataString(uint addr, string data)
        {
            Target.SetDataString(addr, data);
        }

        public void SetXPNr(ushort XPnr)
        {
        }

        public ushort GetXPNumber()
        {
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// A string-keyed dictionary of targets that adds no members beyond those of Dictionary.
    /// </summary>
    public class ICPTargetCollection : Dictionary<string, ICPSim_Target>
    {

    }
}

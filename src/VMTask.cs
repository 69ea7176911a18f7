/*
 * Holds a task's short name, numeric ID, cycle time and public state; the two-argument constructor
 * sets name and ID, and CycleTime is set separately.
 */
using System;
using CPDev;
namespace CPSim
{
    public class VMTask
    {
        String sName;
        int nId;
        UInt32 nCycleTime;
        public CPDev.Public.VMTaskState State;
        public VMTask(String nName, int id)
        {
            sName = nName;
            nId = id;
        }
        public VMTask() { }
        public String ShortName { get { return sName; } }
        public int ID { get { return nId; } }
        public UInt32 CycleTime
        {
            get { return nCycleTime; }
            set { nCycleTime = value; }
        }
    }
}

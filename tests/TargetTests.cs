/*
 * Runs the demo program on a CPTarget through TargetConnectionEngine, which takes a message
 * callback and the project path. The tests check that watched values are refreshed from the target
 * and that Stop ends the cycle events and detaches the engine. They also check that Start reports
 * a project without an xcp file or without a task as one error. The last test checks that each IEC
 * type written through the engine reads back through the target, and the other way round. Each
 * test sets the static GlobalDataSources.CurrentTarget before constructing the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CPDev.Public;
using CPDev.SADlg;
using CPSim.Class;
using CPSimulation;
using ProcDCP;
using Xunit;

namespace CPSim.Tests
{
    // Runs alone with the other tests that set GlobalDataSources.CurrentTarget.
    public class TargetTests
    {
        /// <summary>
        /// One task description shared by every Variable made here.
        /// </summary>
        private static readonly VMTask Task = new VMTask("MAIN_TASK", 1);

        private static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        /// <summary>
        /// Pumps messages every 5 ms until done is true or ms milliseconds pass, then returns done
        /// once more so callers can assert on it or ignore it.
        /// </summary>
        private static bool PumpUntil(Func<bool> done, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return done();
        }

        /// <summary>
        /// Makes target current, builds an engine for the demo project that adds its messages to
        /// the list, and asserts that it started.
        /// </summary>
        private static TargetConnectionEngine StartDemo(CPTarget target, List<MessageNotifier> messages)
        {
            GlobalDataSources.CurrentTarget = target;
            TargetConnectionEngine engine = new TargetConnectionEngine(messages.Add, Data("demo.cpp"));
            Assert.True(engine.Start());
            return engine;
        }

        [Fact]
        public void StartRunsTheProgramRefreshesWatchedValuesAndStopStopsTheCycle()
        {
            CPTarget target = new CPTarget();
            List<MessageNotifier> messages = new List<MessageNotifier>();
            GlobalDataSources.CurrentTarget = target;
            TargetConnectionEngine engine = new TargetConnectionEngine(messages.Add, Data("demo.cpp"));
            Variable v = new Variable("in12", CPType.Parse("INT"), 2, Task);
            // Putting the variable into CurrentData under its name makes the engine refresh its
            // Value from the target.
            engine.CurrentData["in12"] = v;
            Assert.True(engine.Start());

            // -1234 is written to the target and then the local Value is cleared, so only a
            // refresh from the target can bring the number back within 3 s.
            v.Value = "-1234";
            engine.SetCurrentTargetValue(v);
            v.Value = "";
            Assert.True(PumpUntil(() => v.Value == "-1234", 3000));

            int stopped = -1, cycles = 0, stops = 0;
            // Handlers are attached before Stop. After 300 ms of pumping, OnStopped must have
            // reported 0, and no cycle end or message may have arrived.
            engine.OnStopped += r => { stopped = r; stops++; };
            target.OnCycleEnd += () => cycles++;
            engine.Stop();
            PumpUntil(() => false, 300);
            Assert.Equal(0, stopped);
            Assert.Equal(0, cycles);
            Assert.Empty(messages);

            // A later run on the same target no longer reaches the stopped engine.
            StartDemo(target, messages).Stop();
            // The first engine's OnStopped fired once, at its own Stop, and not again for the
            // second engine's run.
            Assert.Equal(1, stops);
        }

        [Fact]
        public void StartReportsAMissingXcpAndADcpWithoutTask()
        {
            // A fresh folder named by a GUID keeps runs apart.
            string dir = Path.Combine(Path.GetTempPath(), "cpsim-target-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // noxcp has the demo dcp but no xcp beside it; notask has the demo xcp but a dcp with
            // only a data memory map and no task.
            File.Copy(Data("demo.dcp"), Path.Combine(dir, "noxcp.dcp"));
            File.WriteAllText(Path.Combine(dir, "notask.dcp"), "<CPDEV><TARGET><MEMORY_MAP Type=\"data\"><file Size=\"256\" /></MEMORY_MAP></TARGET></CPDEV>");
            File.Copy(Data("demo.xcp"), Path.Combine(dir, "notask.xcp"));
            GlobalDataSources.CurrentTarget = new CPTarget();
            foreach (string name in new[] { "noxcp", "notask" })
            {
                List<MessageNotifier> messages = new List<MessageNotifier>();
                TargetConnectionEngine engine = new TargetConnectionEngine(messages.Add, Path.Combine(dir, name + ".cpp"));
                Assert.False(engine.Start());
                // Each failed start reports exactly one message, of type ERROR.
                Assert.Equal(MessageNotifier.mnType.ERROR, Assert.Single(messages).Type);
            }
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Many values lie beyond the range of a narrower signed type, for example 4000000000 above
        /// int.MaxValue and 18000000000000000000 above long.MaxValue, so lost bits or a wrong sign
        /// would show.
        /// </summary>
        [Theory]
        [InlineData("BOOL", "1")]
        [InlineData("BYTE", "255")]
        [InlineData("SINT", "-100")]
        [InlineData("USINT", "200")]
        [InlineData("INT", "-30000")]
        [InlineData("UINT", "60000")]
        [InlineData("WORD", "65535")]
        [InlineData("DINT", "-2000000000")]
        [InlineData("UDINT", "4000000000")]
        [InlineData("DWORD", "4000000001")]
        [InlineData("LINT", "-9000000000000000000")]
        [InlineData("ULINT", "18000000000000000000")]
        [InlineData("LWORD", "18000000000000000001")]
        [InlineData("REAL", "1.5")]
        [InlineData("LREAL", "-2.25")]
        [InlineData("TIME", "4000000002")]
        [InlineData("DATE", "4000000003")]
        [InlineData("TIME_OF_DAY", "-5")]
        [InlineData("DATE_AND_TIME", "18000000000000000002")]
        public void AValueWrittenThroughOnePathReadsBackThroughTheOther(string type, string value)
        {
            CPTarget target = new CPTarget();
            TargetConnectionEngine engine = StartDemo(target, new List<MessageNotifier>());
            ICPSim_Target vmtarget = target;
            // Two variables at the same address 0x80, so the reading one cannot simply see the
            // writer's Value.
            Variable written = new Variable("a", CPType.Parse(type), 0x80, Task);
            Variable read = new Variable("b", CPType.Parse(type), 0x80, Task);
            written.Value = value;

            // The memory is filled with 0xAA so that a narrower write shows in a wider read.
            target.SetDataLWord(0x80, 0xAAAAAAAAAAAAAAAA);
            // First path: write through the engine, read through the target interface.
            engine.SetCurrentTargetValue(written);
            Assert.True(vmtarget.GetData(read));
            Assert.Equal(value, read.Value);

            // Second path: the memory is refilled, then written through the target and read back
            // through the engine.
            target.SetDataLWord(0x80, 0xAAAAAAAAAAAAAAAA);
            Assert.True(vmtarget.SetData(written));
            Assert.Equal(value, engine.GetCurrentTargetValue(read));
            engine.Stop();
        }
    }
}

/*
 * Starts the demo simulation and reaches its target from a .NET Remoting proxy over TCP, checking
 * that a data word written on either side reads back on the other. A DataSourceServer must then
 * drop an OnCycleEnd subscriber that throws, while the next subscriber keeps being called. Port
 * and object name come from the user configuration.
 */
using System;
using System.IO;
using CPDev.ConfigManager;
using CPDev.Public;
using Xunit;

namespace CPSim.Tests
{
    public class RemoteTests
    {
        [Fact]
        public void RegisteredServerAnswersReadAndWrite()
        {
            using (Form1 form = new Form1())
            {
                Assert.True(form.OpenProject(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "demo.xcp")));
                form.StartSimulation();
                // A port already in use is reported here instead of "Running".
                Assert.Equal("Running", form.statusLabel.Text);
                string url = string.Format("tcp://localhost:{0}/{1}", ConfigManager.DefaultUsr.ReadConfigInt("CPSim.Remote.Port", 8090),
                    ConfigManager.DefaultUsr.ReadConfigString("CPSim.Remote.Name", "CPSimTarget"));
                // GetObject only builds a proxy; the server is first contacted by the call that
                // follows.
                ICPSim_Target client = (ICPSim_Target)Activator.GetObject(typeof(ICPSim_Target), url);

                client.SetDataWord(0x0A, 1234);
                Assert.Equal(1234, form.VMCurrentTarget.GetDataWord(0x0A));
                form.VMCurrentTarget.SetDataWord(0x0A, 4321);
                Assert.Equal(4321, client.GetDataWord(0x0A));

                // A subscriber that throws is dropped; the next one still gets every cycle.
                DataSourceServer server = new DataSourceServer();
                int failed = 0, served = 0;
                server.OnCycleEnd += () => { failed++; throw new InvalidOperationException(); };
                server.OnCycleEnd += () => served++;
                // Waits up to 3 s, pumping messages, until the second subscriber has seen two
                // cycle ends; the throwing one must have run exactly once.
                for (DateTime end = DateTime.Now.AddSeconds(3); served < 2 && DateTime.Now < end; System.Threading.Thread.Sleep(10))
                    System.Windows.Forms.Application.DoEvents();
                Assert.True(served >= 2);
                Assert.Equal(1, failed);
                form.StopSimulation();
            }
        }
    }
}

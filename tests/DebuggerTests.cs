using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CPDev.Public;
using CPSim.Class;
using Xunit;

namespace CPSim.Tests
{
    /// <summary>
    /// The advanced debugger opened from the main window's Windows menu on the demo project, as a
    /// user opens it.
    /// </summary>
    public class DebuggerTests
    {
        static Form1 OpenDebugger(out VMASMEditor editor)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Form1 form = new Form1();
            form.Show();
            Assert.True(form.OpenProject(Path.Combine(Environment.CurrentDirectory, "data", "demo.xcp")));
            form.StartSimulation();
            ToolStripMenuItem windows = (ToolStripMenuItem)form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "&Windows");
            windows.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "&Advanced debugging").PerformClick();
            editor = null;
            for (int i = 0; i < 200 && editor == null; i++)
            {
                Application.DoEvents();
                editor = form.MdiChildren.OfType<VMASMEditor>().FirstOrDefault();
            }
            return form;
        }

        static void Key(Form f, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { new KeyEventArgs(key) });
        }

        [Fact]
        public void BreakpointIsToggledOnTargetAndStopsItAtTheLine()
        {
            VMASMEditor editor;
            using (Form1 form = OpenDebugger(out editor))
            {
                ICPSim_Target target = form.VMCurrentTarget;
                LineDebugInfo line = editor.Code[3]; // in12 := in2; at 0x0008
                ((ListBox)editor.Controls[0]).SelectedItem = line;
                Key(editor, Keys.F9);
                Assert.Equal(new uint[] { 8 }, ((ICPSim_DebuggingTarget)target).GetBreakpoints());

                for (int i = 0; i < 300 && target.GetTaskState() != VMTaskState.Paused; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Equal(VMTaskState.Paused, target.GetTaskState());
                Assert.Equal(8u, target.GetExecutingIP());
                Key(editor, Keys.F12);
                Assert.Same(line, editor.GetCurrentDebuggingLine());

                Key(editor, Keys.F9);
                Assert.Empty(((ICPSim_DebuggingTarget)target).GetBreakpoints());
                form.StopSimulation();
            }
        }

        [Fact]
        public void CodeWindowMapsListingAddressesToLines()
        {
            VMASMEditor editor;
            using (Form1 form = OpenDebugger(out editor))
            {
                // ST source: the block markers attach each instruction to its source line.
                Assert.Equal(6, editor.Code.Count);
                Assert.Equal(new[] { "", "", "0", "8", "E", "" }, editor.Code.Select(l => string.Join(",", l.Addresses.Select(a => a.ToString("X")))));

                // VM listing: one line per listing line up to the symbol table.
                form.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "VM").PerformClick();
                Assert.Equal(9, editor.Code.Count);
                Assert.Equal(new uint[] { 0, 8, 0xE }, editor.Code.SelectMany(l => l.Addresses));
                Assert.StartsWith(":0008|", editor.Code.Single(l => l.Addresses.Contains(8)).LineText);
                form.StopSimulation();
            }
        }
    }
}

/*
 * Drives the simulator's main window as a user does to check the advanced debugger. It covers a
 * breakpoint toggled with F9 in the code window, which is set on the target and pauses it there.
 * It also covers variables added through the debugger's grid dialog, a restart after
 * cycle-by-cycle stepping, and how the code window maps instruction addresses to source and
 * listing lines. Every test starts through OpenDebugger, which opens the demo project, starts the
 * simulation and opens the code editor from the Windows menu, and each test stops the simulation
 * before the form is disposed. Key raises key presses on a form directly, so no focus is needed.
 */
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
        /// <summary>
        /// The demo project path is built from the working directory, so the working directory is
        /// set to the test binaries' folder first. The simulation is started before the Advanced
        /// debugging item is clicked, as a user would do.
        /// </summary>
        static Form1 OpenDebugger(out VMASMEditor editor)
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Form1 form = new Form1();
            form.Show();
            Assert.True(form.OpenProject(Path.Combine(Environment.CurrentDirectory, "data", "demo.xcp")));
            form.StartSimulation();
            // Items are matched by their full text, mnemonic ampersand included; Single throws if
            // the menu holds none or several.
            ToolStripMenuItem windows = (ToolStripMenuItem)form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "&Windows");
            windows.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "&Advanced debugging").PerformClick();
            editor = null;
            // The editor is looked for among the MDI children while messages are pumped, for at
            // most 200 rounds; if it never appears, editor stays null and the caller's first use
            // of it fails.
            for (int i = 0; i < 200 && editor == null; i++)
            {
                Application.DoEvents();
                editor = form.MdiChildren.OfType<VMASMEditor>().FirstOrDefault();
            }
            return form;
        }

        /// <summary>
        /// Calls the protected Control.OnKeyDown through reflection, so the form's key handling
        /// runs as for a real key press without the form needing focus.
        /// </summary>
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
                // F9 acts on the line selected in the editor's list box, its first control, which
                // is set just before.
                Key(editor, Keys.F9);
                // The breakpoint is kept by instruction address, here 8 for the selected line, not
                // by line index.
                Assert.Equal(new uint[] { 8 }, ((ICPSim_DebuggingTarget)target).GetBreakpoints());

                // The target runs on its own; this waits up to 300 rounds of 10 ms, about 3 s,
                // with messages pumped, for it to stop at the breakpoint.
                for (int i = 0; i < 300 && target.GetTaskState() != VMTaskState.Paused; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                Assert.Equal(VMTaskState.Paused, target.GetTaskState());
                Assert.Equal(8u, target.GetExecutingIP());
                // F12 brings the code window to the paused position, which must be the very line
                // object the breakpoint was set on.
                Key(editor, Keys.F12);
                Assert.Same(line, editor.GetCurrentDebuggingLine());

                // A second F9 on the same selection removes the breakpoint again.
                Key(editor, Keys.F9);
                Assert.Empty(((ICPSim_DebuggingTarget)target).GetBreakpoints());
                form.StopSimulation();
            }
        }

        /// <summary>
        /// Keeps the message loop running for about ms milliseconds, in 10 ms steps, so the
        /// window's timers and posted work get to run.
        /// </summary>
        static void Pump(int ms)
        {
            for (DateTime end = DateTime.Now.AddMilliseconds(ms); DateTime.Now < end; System.Threading.Thread.Sleep(10))
                Application.DoEvents();
        }

        // Fills the add dialog once it is shown modally, and confirms it.
        static void AddInDialog(ToolStripItem add, string name, string address)
        {
            // PerformClick shows the dialog modally and does not return until it closes, so the
            // filling is done by a timer whose ticks are dispatched by the dialog's own message
            // loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                FrmAddVariable dlg = Application.OpenForms.OfType<FrmAddVariable>().FirstOrDefault();
                // Ticks that come before the dialog is open do nothing and wait for the next one.
                if (dlg == null)
                    return;
                // Stopped first so that no later tick fills the dialog again.
                timer.Stop();
                dlg.txtIdentifier.Text = name;
                dlg.txtAddress.Text = address;
                dlg.cbVariableType.SelectedItem = "INT";
                // Setting DialogResult closes a modal dialog, which lets PerformClick return.
                dlg.DialogResult = DialogResult.OK;
            };
            timer.Start();
            add.PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void VariablesAddedInTheDebuggerStayInItsGridAndAHexAddressAddsNone()
        {
            VMASMEditor editor;
            using (Form1 form = OpenDebugger(out editor))
            {
                // The grid is found by control name anywhere inside the advanced debug form.
                DataGridView grid = (DataGridView)form.MdiChildren.OfType<AdvancedDebugForm>().Single().Controls.Find("varViewGridView", true).Single();
                ToolStripItem add = grid.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Add Variable");
                // The same name is added twice: with 1A nothing is to be added, and with 40 one
                // row named q appears, so the grid must end with exactly that row.
                AddInDialog(add, "q", "1A");
                AddInDialog(add, "q", "40");
                Key(editor, Keys.F12); // refreshes the debugger's windows, the autos among them
                Assert.Equal(new[] { "q" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((Variable)r.DataBoundItem).Name));
                form.StopSimulation();
            }
        }

        [Fact]
        public void EndedSessionNoLongerPausesTheTargetStartedAgain()
        {
            VMASMEditor editor;
            using (Form1 form = OpenDebugger(out editor))
            {
                // Cycle-by-cycle stepping is switched on during the first session; after Stop and
                // Start, the new run must be Running, not held paused by the ended session.
                form.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).Single(i => i.Text == "Cycle by cycle").Checked = true;
                // Gives the stepping mode time to act before the session ends.
                Pump(300);
                form.StopSimulation();
                form.StartSimulation();
                Pump(500);
                Assert.Equal(VMTaskState.Running, form.VMCurrentTarget.GetTaskState());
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
                // Each line's addresses are joined as hex with commas, so a line without
                // instructions gives an empty string; of the six ST lines, the third to fifth hold
                // the instructions at 0, 8 and E.
                Assert.Equal(new[] { "", "", "0", "8", "E", "" }, editor.Code.Select(l => string.Join(",", l.Addresses.Select(a => a.ToString("X")))));

                // VM listing: one line per listing line up to the symbol table.
                form.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Single(i => i.Text == "VM").PerformClick();
                // Clicking VM rebuilt Code from the listing.
                Assert.Equal(9, editor.Code.Count);
                // The listing holds the same three instructions, one address per line and in
                // order.
                Assert.Equal(new uint[] { 0, 8, 0xE }, editor.Code.SelectMany(l => l.Addresses));
                // The line with address 8 keeps its listing text, which starts with that address
                // written as :0008 and a bar.
                Assert.StartsWith(":0008|", editor.Code.Single(l => l.Addresses.Contains(8)).LineText);
                form.StopSimulation();
            }
        }
    }
}

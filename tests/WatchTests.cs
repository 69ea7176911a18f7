/*
 * Tests the watch grid GridWatch and the add-variable dialog against Host, a minimal
 * IDebuggingHost. The dialog must return a host variable or a new one, and it must complete names.
 * Edited cells must be parsed into stored values and reported for writing. Struct members must
 * expand and collapse, a refilled and then closed list must stop following its variables, and the
 * name column must sort naturally. Shown builds a grid on a fresh Host, fills listvars and shows
 * it, while Click and Edit drive the grid as a user would.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CPSim.Tests
{
    public class WatchTests
    {
        /// <summary>
        /// Ignores event subscriptions, finds variables in Vars by exact address or exact name, and
        /// returns all of Vars for any pattern.
        /// </summary>
        class Host : IDebuggingHost
        {
            public List<Variable> Vars = new List<Variable>();
            public event ConnectedEvent OnConnected { add { } remove { } }
            public event DisconnectedEvent OnDisconnected { add { } remove { } }
            public void StartSimulation() { }
            public void StartSimulation(byte mode) { }
            public void PauseSimulation(bool pause) { }
            public bool TargetRunning() { return false; }
            public Variable GetVariable(uint address) { return Vars.Find(v => v.Address == address); }
            public Variable GetVariable(string name) { return Vars.Find(v => v.Name == name); }
            public IEnumerable<Variable> GetVariables(string pattern) { return Vars; }
            public uint GetCurrentDataOffset() { return 0; }
        }

        static GridWatch Shown(params Variable[] vars)
        {
            GridWatch gw = new GridWatch("w", new Host());
            foreach (Variable v in vars)
                gw.listvars.Add(v);
            gw.Show();
            return gw;
        }

        /// <summary>
        /// The menu items are private fields, so each is fetched by name and then clicked.
        /// </summary>
        static void Click(GridWatch gw, string item)
        {
            ((ToolStripMenuItem)typeof(GridWatch).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gw)).PerformClick();
        }

        [Fact]
        public void AddDialogGivesHostVariableElseNewVariableElseNull()
        {
            Host host = new Host();
            Variable x = new Variable("x", "INT", 4);
            host.Vars.Add(x);
            FrmAddVariable dlg = new FrmAddVariable(host);
            // The identifier box suggests the names the host offers.
            Assert.Equal(new[] { "x" }, dlg.txtIdentifier.Values);
            dlg.txtIdentifier.Text = "x";
            // A name the host knows gives the host's own instance.
            Assert.Same(x, dlg.Variable);
            // An unknown name with an address and a type gives a new variable built from them.
            dlg.txtIdentifier.Text = "y";
            dlg.txtAddress.Text = "8";
            dlg.cbVariableType.SelectedItem = "REAL";
            Assert.Equal(8u, dlg.Variable.Address);
            Assert.Equal(ProcDCP.CPTypes.REAL, (ProcDCP.CPTypes)dlg.Variable.Type);
            // An address that does not parse, or a blank name, gives no variable.
            dlg.txtAddress.Text = "x8";
            Assert.Null(dlg.Variable);
            dlg.txtIdentifier.Text = " ";
            Assert.Null(dlg.Variable);

            // Suggestions follow the last space-separated word, and taking one replaces that word.
            dlg.Show();
            dlg.txtIdentifier.Text = "y X";
            MethodInfo keyUp = typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance);
            // Key-up shows the suggestion list for the last word, X, although its case differs
            // from x.
            keyUp.Invoke(dlg.txtIdentifier, new object[] { new KeyEventArgs(Keys.X) });
            Assert.True(dlg.txtIdentifier.Parent.Controls.OfType<ListBox>().Single().Visible);
            MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
            // Return takes the suggestion x and puts it in place of X, keeping y.
            keyDown.Invoke(dlg.txtIdentifier, new object[] { new KeyEventArgs(Keys.Return) });
            Assert.Equal("y x", dlg.txtIdentifier.Text);
            dlg.Close();
        }

        /// <summary>
        /// Selects the row's value cell, opens its editor with the text selected, replaces the text
        /// and commits it, which runs the grid's parsing as typing does.
        /// </summary>
        static void Edit(GridWatch gw, int row, string text)
        {
            gw.dataGridView1.CurrentCell = gw.dataGridView1[1, row];
            gw.dataGridView1.BeginEdit(true);
            gw.dataGridView1.EditingControl.Text = text;
            gw.dataGridView1.EndEdit();
        }

        [Fact]
        public void EditedValueIsParsedAndReportedForWriting()
        {
            Variable b = new Variable("b", "BOOL", 0) { Value = "0" };
            GridWatch gw = Shown(b);
            Variable written = null;
            gw.VariableValueModified += v => written = v;
            // TRUE is stored as 1, and the same variable is reported through
            // VariableValueModified.
            Edit(gw, 0, "TRUE");
            Assert.Equal("1", b.Value);
            Assert.Same(b, written);
            gw.Close();
        }

        [Fact]
        public void IntEditedInHexIsStoredAsNumberAndShownInHex()
        {
            // An INT in symbolic format is shown as hex, so 100 reads 16#64 while Value keeps the
            // decimal 100.
            Variable in2 = new Variable("in2", "INT", 0) { Value = "0", DisplayFormat = ProcDCP.DisplayFormats.SymbolicFormat };
            GridWatch gw = Shown(in2);
            Edit(gw, 0, "100");
            Assert.Equal("100", in2.Value);
            Assert.Equal("16#64", gw.dataGridView1[1, 0].FormattedValue);
            // A negative number is stored as -5, not as its two's complement.
            Edit(gw, 0, "-5");
            Assert.Equal("-5", in2.Value);
            gw.Close();
        }

        [Fact]
        public void StructOrArrayAsFirstRowKeepsNameAndValueColumns()
        {
            using (Form1 form = new Form1())
            {
                // Uses real project variables so the first row can be a struct, s, or an array,
                // arr.
                Assert.True(form.OpenProject(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "data", "demo.xcp")));
                foreach (string first in new[] { "s", "arr" })
                {
                    Variable t = form.GetVariable("t");
                    GridWatch gw = Shown(); // then filled, as by dragging from the tree
                    gw.listvars.Add(form.GetVariable(first));
                    gw.listvars.Add(t);
                    // Both rows show their names in column 0, whatever kind the first row is.
                    Assert.Equal(new object[] { first, "t" }, new[] { gw.dataGridView1[0, 0].FormattedValue, gw.dataGridView1[0, 1].FormattedValue });
                    // The value column still edits: T#3s is stored as 3000 ms.
                    Edit(gw, 1, "T#3s");
                    Assert.Equal("3000", t.Value);
                    gw.Close();
                }
            }
        }

        [Fact]
        public void RefilledThenClosedListNoLongerRepaintsForItsVariables()
        {
            // As the debugger's autos: never shown, refilled on every refresh, closed at Stop.
            Variable in2 = new Variable("in2", "INT", 0) { Value = "0" };
            // A grid built like the autos' grid but never shown.
            GridWatch autos = new GridWatch("AUTO variables", new Host(), true);
            List<int> changed = new List<int>();
            autos.listvars.ItemChanged += (s, e) => changed.Add(e.Index);
            autos.listvars.Add(in2);
            // Clearing and re-adding the same variable must not leave it hooked twice; otherwise
            // one change of Value would be reported more than twice.
            autos.listvars.Clear();
            autos.listvars.Add(in2);
            in2.Value = "1";
            // Once for Value and once for DisplayValue, from the one hook of the list.
            Assert.Equal(new[] { 0, 0 }, changed);
            autos.Close();
            // Changing the value after Close must not reach the closed grid; the test has no
            // assertion after this, so only an exception here would fail it.
            in2.Value = "2";
        }

        [Fact]
        public void MembersShowHideAndMemberListByDoubleClick()
        {
            Variable s = new Variable("s", "S_T", 0);
            s.AddMember(new Variable("s.a", "INT", 0));
            s.AddMember(new Variable("s.b", "INT", 2));
            GridWatch gw = Shown(s, new Variable("c", "INT", 4));
            // The struct row is made current so the menu items act on s.
            gw.dataGridView1.CurrentCell = gw.dataGridView1[0, 0];
            // Showing members inserts s.a and s.b right after s; ShortName drops the s. prefix.
            Click(gw, "showMembersToolStripMenuItem");
            Assert.Equal(new[] { "s", "a", "b", "c" }, gw.listvars.Select(v => v.ShortName));
            Click(gw, "hideMembersToolStripMenuItem");
            Assert.Equal(new[] { "s", "c" }, gw.listvars.Select(v => v.ShortName));

            List<Variable> requested = new List<Variable>();
            gw.GridWatchRequested += v => requested.Add(v);
            MethodInfo dbl = typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // A double-click on the value of c, a plain INT, requests nothing; one on s requests a
            // new watch for s.
            dbl.Invoke(gw.dataGridView1, new object[] { new DataGridViewCellEventArgs(1, 1) });
            dbl.Invoke(gw.dataGridView1, new object[] { new DataGridViewCellEventArgs(1, 0) });
            Assert.Equal(new[] { s }, requested);
            gw.Close();
        }

        [Fact]
        public void ListFindsAVariableByItsWholeName()
        {
            GridBindingList list = new GridBindingList { new Variable("x", "INT", 0), new Variable("P.x", "INT", 2) };
            // FindByName compares whole names, so P.x is found at address 2, and Q.x matches
            // nothing although a variable x exists.
            Assert.Equal(2u, list.FindByName("P.x", false).Address);
            Assert.Null(list.FindByName("Q.x", false));
        }

        [Fact]
        public void ResourcesApplyAndColumnSortIsNatural()
        {
            // P.in2 appears under its short name, in2.
            GridWatch gw = Shown(new Variable("in12", "INT", 0), new Variable("P.in2", "INT", 2), new Variable("a", "INT", 4));
            // Dock and header text come from the grid's resources.
            Assert.Equal(DockStyle.Fill, gw.dataGridView1.Dock);
            Assert.Equal("Variable", gw.dataGridView1.Columns[0].HeaderText);
            gw.dataGridView1.Sort(gw.dataGridView1.Columns[0], ListSortDirection.Ascending);
            // Natural order compares digit runs as numbers, so in2 comes before in12; descending
            // order reverses all three.
            Assert.Equal(new[] { "a", "in2", "in12" }, gw.listvars.Select(v => v.ShortName));
            gw.dataGridView1.Sort(gw.dataGridView1.Columns[0], ListSortDirection.Descending);
            Assert.Equal(new[] { "in12", "in2", "a" }, gw.listvars.Select(v => v.ShortName));
            gw.Close();
        }
    }
}

/*
 * Covers the variable types shared with the ProcDCP library. It tests converting a ProcDCP
 * variable tree into the simulator's Variable and reading stored values independent of the thread
 * culture. It also tests the display-format context menus of both variable kinds and how GridWatch
 * takes its fonts from the user configuration. Menu clicks go through reflection, and the tests
 * that change the culture or the static configuration restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CPDev.ConfigManager;
using ProcDCP;
using Xunit;

namespace CPSim.Tests
{
    public class SharedTypesTests
    {
        // As a mouse click does; under Mono PerformClick does not reach the strip's ItemClicked.
        static void Click(ContextMenuStrip menu, string text)
        {
            ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            // Raises the strip's own protected OnItemClicked with the chosen item.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        [Fact]
        public void FromProcDCPConvertsTreeWithMembers()
        {
            // A struct s of size 8 with two members; the second member's type is written in lower
            // case, tod, and holds a raw stored value.
            ProcDCP.Variable p = new ProcDCP.Variable { Name = "s", Type = "S_T", Address = 24, Valid = true, Size = 8,
                SubMembers = new List<ProcDCP.Variable> {
                    new ProcDCP.Variable { Name = "s.x", Type = "INT", Address = 24, Value = "-3", Valid = true, Constant = true },
                    new ProcDCP.Variable { Name = "s.t", Type = "tod", Address = 26, Value = "203304192", Valid = true } } };

            Variable v = Variable.FromProcDCP(p);

            Assert.Equal("S_T", v.TypeName);
            // ArraySize of a converted struct takes its ProcDCP Size.
            Assert.Equal(8, v.ArraySize);
            Assert.Equal(new[] { "s.x", "s.t" }, v.SubMembers.Select(m => m.Name));
            // Every converted member points back to the converted struct as its Parent.
            Assert.All(v.SubMembers, m => Assert.Same(v, m.Parent));
            Assert.Equal(CPTypes.INT, (CPTypes)v.SubMembers[0].Type);
            Assert.Equal("-3", v.SubMembers[0].Value);
            // The lower-case type name is still recognised, so the raw value is shown as a time of
            // day.
            Assert.Equal("12:30:45", v.SubMembers[1].DisplayValue);
        }

        // Values are stored in invariant form and read back so under any culture.
        [Fact]
        public void ValueAsReadsTheStoredValueWhateverTheCulture()
        {
            System.Globalization.CultureInfo saved = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as decimal separator, so reading "2.5" with the current
            // culture would not give 2.5.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Variable r = new Variable("r", "REAL", 4) { Value = "2.5" };
                Assert.Equal(2.5, r.ValueAs<double>());
            }
            finally
            {
                // The culture belongs to the thread the tests run on, so it is put back even when
                // the assertion fails.
                System.Threading.Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void DisplayFormatMenuOffersTypeFormatsAndClickChangesFormat()
        {
            Variable v = new Variable("w", "WORD", 10);
            v.Value = "255";
            ContextMenuStrip menu = v.DisplayFormatMenu();
            // The menu has one item per display format of the variable's type, in the same order
            // and with the same text.
            Assert.Equal(CPTypeDisplayFormats.GetDisplayFormats(v.Type).Select(f => f.ToString()), menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Click(menu, "SymbolicFormat");
            // In symbolic format, WORD 255 shows as the hex literal 16#ff.
            Assert.Equal("16#ff", v.DisplayValue);

            ProcDCP.Variable p = new ProcDCP.Variable { Name = "r", Type = "REAL" };
            menu = p.DisplayFormatMenu();
            // A REAL offers no Bool format, and clicking Binary sets the ProcDCP variable's own
            // DisplayFormat.
            Assert.DoesNotContain("Bool", menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            Click(menu, "Binary");
            Assert.Equal(DisplayFormats.Binary, p.DisplayFormat);
        }

        [Fact]
        public void UserSettingOverridesDefaultAndAbsentOrBadGivesDefault()
        {
            string file = Path.GetTempFileName();
            // The file mixes a comment line, spaces around the equals sign and a lower-case style
            // name; the member font size is not set, so it must keep its default of 6.75.
            File.WriteAllLines(file, new[] { "# fonts", "CPSim.ComplexTypeFont.Size = 12", "CPSim.ComplexTypeFont.Style=bold" });
            ConfigManager saved = ConfigManager.DefaultUsr;
            // DefaultUsr is static, so it is swapped for the temp file only while the GridWatch is
            // built and checked, then restored in finally.
            ConfigManager.DefaultUsr = new ConfigManager(file);
            try
            {
                GridWatch gw = new GridWatch("w", null);
                // Both fonts are private fields and are read through reflection.
                Font complex = (Font)typeof(GridWatch).GetField("ComplexTypeFont", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gw);
                Font member = (Font)typeof(GridWatch).GetField("SubMemberFont", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gw);
                Assert.Equal(12f, complex.Size);
                Assert.Equal(FontStyle.Bold, complex.Style);
                Assert.Equal(6.75f, member.Size);
                gw.Dispose();
            }
            finally
            {
                ConfigManager.DefaultUsr = saved;
            }
        }
    }
}

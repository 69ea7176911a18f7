/*
 * Checks how the main window loads a project. The demo project fills the variable tree and lets
 * variables be found by name, address, array element and name pattern. A missing file leaves an
 * error in the status bar, an empty tree and no running target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Windows, the current target and Form1.CPSimForm are shared, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CPSim.Tests
{
    public class MainWindowTests
    {
        static string Data(string file)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", file);
        }

        [Fact]
        public void OpeningProjectFillsTreeAndFindsVariables()
        {
            using (Form1 form = new Form1())
            {
                Assert.True(form.OpenProject(Data("demo.xcp")));
                TreeNode s = form.treeView1.Nodes.Cast<TreeNode>().Single(n => ((Variable)n.Tag).Name == "s");
                // The second member of struct s lies 2 bytes after the struct's address 0x18.
                Assert.Equal(0x18u + 2, ((Variable)s.Nodes[1].Tag).Address);
                // Nodes without a variable sort by text among themselves.
                IComparer<TreeNode> byDefault = new sortVariablesComparer(0);
                Assert.True(byDefault.Compare(new TreeNode("a"), new TreeNode("b")) < 0 && byDefault.Compare(new TreeNode("b"), new TreeNode("a")) > 0);

                Assert.Equal(2u, form.GetVariable("in12").Address);
                Assert.Equal("w", form.GetVariable(0x0Au).Name);
                // The element name resolves to 0x3A with type INT, and a second lookup returns the
                // same instance.
                Variable e = form.GetVariable("m[2,3]");
                Assert.Equal(0x3Au, e.Address);
                Assert.True(e.Type == ProcDCP.CPType.Parse("INT"));
                Assert.Same(e, form.GetVariable("m[2,3]"));
                Assert.Null(form.GetVariable("nothing"));
                // The upper-case pattern still matches the lower-case names in2 and in12; the
                // names are sorted because the order GetVariables returns is not checked.
                Assert.Equal(new[] { "in12", "in2" }, form.GetVariables("IN?*").Select(v => v.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void MissingProjectReportsErrorAndStartsNothing()
        {
            using (Form1 form = new Form1())
            {
                Assert.False(form.OpenProject(Data("missing.xcp")));
                // Starting after a failed open must keep the load error in the status bar and
                // start no target.
                form.StartSimulation();
                Assert.StartsWith(CPSimStrings.strErrorLoadingFile, form.statusLabel.Text);
                Assert.Empty(form.treeView1.Nodes);
                Assert.False(form.TargetRunning());
            }
        }
    }
}

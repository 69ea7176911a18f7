/*
 * Shows a group of simulator variables in a two-column grid, with the short name and the displayed
 * value, inside a resizable tool window backed by a GridBindingList. Variables arrive by dragging
 * a tree node whose Tag is a Variable, or through the add dialog, and leave through the remove
 * command; all of these, and showing or hiding members, end with AdjustSize so the window fits its
 * rows. Property changes on listed variables come back through the list's ItemChanged event and
 * repaint only the value cell, while CellFormatting restyles cells on every paint. Composite
 * variables can list their members inline beneath them or ask the owner, through
 * GridWatchRequested, for a separate window; edited values are re-parsed and reported through
 * VariableValueModified.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using CPDev.ConfigManager;

namespace CPSim
{
    /// <summary>
    /// Grid watch window for displaying collection of variables
    /// </summary>
    public partial class GridWatch : Form
    {
        /// <summary>
        /// The grid's data source; row i of dataGridView1 is listvars[i], which every handler below
        /// relies on when it indexes the list by a row or CurrentRow index.
        /// </summary>
        public GridBindingList listvars;
        /// <summary>
        /// Stays false unless the three-argument constructor sets it.
        /// </summary>
        private bool advancedMode;
        /// <summary>
        /// Passed to the add-variable dialog so it can offer the host's variables.
        /// </summary>
        private IDebuggingHost debuggingHost = null;
        /// <summary>
        /// Built in the constructor from user configuration keys, with fallback name, size and
        /// style.
        /// </summary>
        private System.Drawing.Font ComplexTypeFont;
        private System.Drawing.Font SubMemberFont;
        private System.Drawing.Font HiddenVariableFont;
        private System.Windows.Forms.Padding SubMemberPadding;

        /// <summary>
        /// Creates instance
        /// </summary>
        /// <param name="sGroup">Grid's group name</param>
        /// <param name="hostForm">Debugging host</param>
        public GridWatch(string sGroup, IDebuggingHost hostForm)
        {
            // Must run first, because it creates dataGridView1 and colValue, which the lines below
            // configure.
            InitializeComponent();
            Text = sGroup;
            listvars = new GridBindingList();

            // The list's own add, edit and remove flags; rows are still added only by code, since
            // the designer turns off AllowUserToAddRows and AllowUserToDeleteRows.
            listvars.AllowNew = true;
            listvars.AllowEdit = true;
            listvars.AllowRemove = true;
            listvars.RaiseListChangedEvents = true;

            // GridBindingList holds back ListChanged events of type ItemChanged, so this event is
            // the only route by which a variable's property change reaches the grid.
            listvars.ItemChanged += new ItemChangedEventHandler(OnGridItemChanged);
            // A window that is disposed without FormClosed (under Mono, one never shown) unhooks here.
            Disposed += delegate { listvars.ItemChanged -= new ItemChangedEventHandler(OnGridItemChanged); };

            // Turned off before DataSource is set, so the grid keeps only the two designer columns
            // bound to ShortName and DisplayValue instead of generating one per Variable property.
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.AutoSize = true;
            dataGridView1.DataSource = listvars;

            colValue.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            debuggingHost = hostForm;

            // create complex type and sub member fonts
            string name = ConfigManager.DefaultUsr.ReadConfigString("CPSim.ComplexTypeFont.Name", "Microsoft Sans Serif");
            // The size comes back as a double and is narrowed to float for the Font constructor.
            float size = (float)ConfigManager.DefaultUsr.ReadConfigDouble("CPSim.ComplexTypeFont.Size", 8.25D);
            // The stored integer is cast straight to FontStyle flags, so the default 1 gives Bold
            // and the sub-member default 2 gives Italic.
            System.Drawing.FontStyle style = (System.Drawing.FontStyle)ConfigManager.DefaultUsr.ReadConfigInt("CPSim.ComplexTypeFont.Style", 1);
            ComplexTypeFont = new System.Drawing.Font(name, size, style);
            name = ConfigManager.DefaultUsr.ReadConfigString("CPSim.SubMemberFont.Name", "Microsoft Sans Serif");
            size = (float)ConfigManager.DefaultUsr.ReadConfigDouble("CPSim.SubMemberFont.Size", 6.75D);
            style = (System.Drawing.FontStyle)ConfigManager.DefaultUsr.ReadConfigInt("CPSim.SubMemberFont.Style", 2);
            SubMemberFont = new System.Drawing.Font(name, size, style);

            // Left only: under Mono a top and bottom padding leaves the row too low for the text,
            // which is then not drawn at all.
            SubMemberPadding = new System.Windows.Forms.Padding(4, 0, 0, 0);
        }

        /// <summary>
        /// Creates instance
        /// </summary>
        /// <param name="sGroup">Grid's group name</param>
        /// <param name="hostForm">Debugging host</param>
        /// <param name="advanced">Advanced mode is turned on</param>
        public GridWatch(string sGroup, IDebuggingHost hostForm, bool advanced) : this(sGroup, hostForm)
        {
            // Runs after the chained constructor has finished building the whole window.
            advancedMode = advanced;
        }

        /// <summary>
        /// Removes item change handle
        /// </summary>
        private void GridWatch_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removing a delegate that is no longer attached does nothing, so this and the
            // Disposed handler can both run without harm.
            listvars.ItemChanged -= new ItemChangedEventHandler(OnGridItemChanged);
        }

        /// <summary>
        /// Add variable to grid
        /// </summary>
        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            // Only a dragged TreeNode is accepted; any other payload is ignored.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                Point clientPoint = PointToClient(new Point(e.X, e.Y));
                TreeNode node = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                // DragEnter set a drop effect only when the Tag is a Variable, so only such a node
                // gets this far.
                Variable newvar = node.Tag as Variable;
                // A dragged variable is marked active, whereas one added through the dialog is
                // marked inactive.
                newvar.Active = true;
                listvars.Add(newvar);
                AdjustSize();
            }
        }

        /// <summary>
        /// Entering dragdrop
        /// </summary>
        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            // Without a drop effect set here, the drop is refused and DragDrop never fires.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                TreeNode node = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                if (node.Tag is Variable)
                    e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Rename watch collection
        /// </summary>
        private void GridWatch_DoubleClick(object sender, EventArgs e)
        {
            // Also reached from the context menu, since the designer wires one menu item's Click
            // to this handler; the dialog is locked to the variable-list option.
            GroupProperties gp = new GroupProperties();
            gp.txtGroupName.Text = Text;
            gp.radioCtrlPanel.Enabled = false;
            gp.radioVarList.Enabled = false;
            gp.radioVarList.Checked = true;
            // The title changes only when the dialog closes with OK.
            if (gp.ShowDialog() == DialogResult.OK)
                Text = gp.txtGroupName.Text;
        }

        /// <summary>
        /// Rightclick menu remove
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no current row there is nothing to remove.
            if (dataGridView1.CurrentRow == null)
                return;
            // RemoveAt goes through GridBindingList.RemoveItem, which unhooks the variable's
            // PropertyChanged before it leaves the list.
            listvars.RemoveAt(dataGridView1.CurrentRow.Index);
            AdjustSize();
        }

        /// <summary>
        /// Ending cell edit (variable modify)
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A variable without a value is left as edited, with no re-parse and no event.
            if (listvars[e.RowIndex].Value == null)
                return;
            
            // reparse variable from its default form, which Parse reads whatever the display format
            listvars[e.RowIndex].Parse(listvars[e.RowIndex].DisplayValueAs(ProcDCP.DisplayFormats.Default));
            // Repaints every cell so the re-parsed value shows at once, not only the edited one.
            dataGridView1.Refresh();
            // Lets the owner act on the new value, for example to write it to the running program.
            if (VariableValueModified != null)
                VariableValueModified.Invoke(listvars[e.RowIndex]);
        }

        /// <summary>
        /// An event in which item are is being modified
        /// Ensures that async item change is presented immediately
        /// </summary>
        private void OnGridItemChanged(object source, ItemChangedEventArgs e)
        {
            // Column 1 is the value column; invalidating one cell makes the grid repaint it, which
            // in turn runs CellFormatting for that cell only.
            dataGridView1.InvalidateCell(1, e.Index);
        }

        /// <summary>
        /// Cell formatting
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Formatting can be asked for while the list is empty, so the guard comes before
            // indexing the list.
            if (listvars.Count == 0)
                return;
            Variable var = listvars[e.RowIndex];
            
            // formatting variable name
            if (e.ColumnIndex == 0)
            {
                // Builds the name-column tooltip as name, colon, type name if any, a line break,
                // colon, address; for example "Main.x:INT\n:16".
                StringBuilder sb = new StringBuilder();
                sb.Append(var.Name);
                sb.Append(":");
                if (var.TypeName != null)
                    sb.Append(var.TypeName);
                sb.Append("\n:");     
                sb.Append(var.Address);

                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = sb.ToString();

                // submembers, change font and padding
                if (var.Parent != null && listvars.Contains(var.Parent))
                {
                    // Set on the cell's own style, not on e.CellStyle, so the smaller font and
                    // left indent stay on that cell; they apply only while the parent is listed in
                    // this same grid.
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Font = SubMemberFont;
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.Padding = SubMemberPadding;
                }
                // The name column ends here; the rest applies to the value column only.
                return;
            }

            // check error
            if (!var.Valid)
            {
                // An invalid value is drawn in red and returns early, so the composite shading
                // below is not applied to it.
                e.CellStyle.ForeColor = System.Drawing.Color.Red;
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Invalid value !";
                return;
            }

            // variable value column formatting
            if (var.SubMembers != null && var.SubMembers.Count > 0)
            {
                // A variable with at least one member gets a gray background and a hint that
                // double-clicking opens a member list.
                e.CellStyle.BackColor = System.Drawing.Color.LightGray;
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = "Double click to create member list";
            }
            else
            {
                // Clears any tooltip that an earlier formatting pass left on this cell.
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = string.Empty;
            }
        }

        /// <summary>
        /// Adjust watch window size
        /// </summary>
        public void AdjustSize()
        {
            // adjust column with
            dataGridView1.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            // Column 0 sizes to all its cells and column 1 fills the rest; the loop below reads
            // each width these modes produced and writes it back.
            dataGridView1.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            for (int i = 0; i <= dataGridView1.Columns.Count - 1; i++)
            {
                int colw = dataGridView1.Columns[i].Width;
                dataGridView1.Columns[i].Width = colw;
            }

            // calculate total height
            int height = dataGridView1.ColumnHeadersHeight + 2;
            // Height is the header height plus 2 plus every row's height; for a 23 pixel header
            // and three 22 pixel rows it is 23 + 2 + 66 = 91.
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
                height += dataGridView1.Rows[i].Height;

            // calculate total width
            int width = 3;
            // Width is 3 plus the sum of the column widths.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
                width += dataGridView1.Columns[i].Width;
            
            dataGridView1.Width = width;
            // Room for a vertical scroll bar is added to the width so one can appear without
            // covering the value column.
            ClientSize = new System.Drawing.Size(width + SystemInformation.VerticalScrollBarWidth, height);
            if (this.Parent != null)
            {
                // Inside a parent control the window is clipped to the parent's client height, so
                // a long list scrolls instead of growing past it.
                if (this.Parent.ClientSize.Height <= this.Height)
                    this.Height = this.Parent.ClientSize.Height;
            }
        }

        /// <summary>
        /// CellParsing (ture value updating)
        /// </summary>
        private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Only the value column is handled; the typed text is passed on as a string and
            // ParsingApplied tells the grid not to convert it itself.
            if (e != null && e.ColumnIndex == 1 && e.Value != null)
            {
                try
                {
                    e.Value = e.Value.ToString();
                    e.ParsingApplied = true;
                }
                catch (FormatException)
                {
                    e.ParsingApplied = false;
                }
            }
        }

        /// <summary>
        /// Max length reaction
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Data errors raised by the grid are dropped instead of thrown, so no error dialog is
            // shown.
            e.ThrowException = false;
        }

        /// <summary>
        /// Adding to variable to end of grid
        /// </summary>
        private void dodajToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog gets the debugging host; a null variable or any result other than OK adds
            // nothing.
            FrmAddVariable frmAddVariable1 = new FrmAddVariable(debuggingHost);
            if (frmAddVariable1.ShowDialog() == DialogResult.OK)
            {
                Variable newvar = frmAddVariable1.Variable;
                if (newvar != null)
                {
                    newvar.Active = false;
                    listvars.Add(newvar);

                    AdjustSize();
                }
            }
        }

        /// <summary>
        /// Context menu opening
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // CurrentRow is read below, so the menu contents are left as they are when the grid
            // has no rows.
            if (dataGridView1.RowCount <= 0)
                return;

            // add display format menu items
            Variable selectedVariable = listvars[dataGridView1.CurrentRow.Index];
            // The display-format submenu is rebuilt for the selected variable each time the menu
            // opens.
            displayFormatToolStripMenuItem.DropDown = selectedVariable.DisplayFormatMenu();

            // All three member commands start hidden and are shown below only for a variable with
            // at least one member.
            createMemberListToolStripMenuItem.Visible = false;
            showMembersToolStripMenuItem.Visible = false;
            hideMembersToolStripMenuItem.Visible = false;

            // sub menu items
            if (selectedVariable.SubMembers != null && selectedVariable.SubMembers.Count > 0)
            {
                // check if any submember is already visible
                bool isvisible = false;
                // One listed member is enough to count the members as shown; the menu then offers
                // Hide instead of Show.
                foreach (Variable submember in selectedVariable.SubMembers)
                {
                    if (listvars.Contains(submember))
                    {
                        isvisible = true;
                        break;
                    }
                }

                createMemberListToolStripMenuItem.Visible = true;
                showMembersToolStripMenuItem.Visible = !isvisible;
                hideMembersToolStripMenuItem.Visible = isvisible;
            }
        }

        /// <summary>
        /// Dispaly members
        /// </summary>
        private void showMembersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.RowCount <= 0)
                return;
            Variable selectedVariable = listvars[dataGridView1.CurrentRow.Index];
            // Members are inserted in their own order directly under the selected row; members
            // already listed are skipped without using a slot. With the parent at row 2, members
            // a, b, c and b already listed, a goes to row 3 and c to row 4.
            int i = 1;
            if (selectedVariable.SubMembers != null)
            {
                foreach (Variable submember in selectedVariable.SubMembers)
                {
                    if (!listvars.Contains(submember))
                        listvars.Insert(dataGridView1.CurrentRow.Index + i++, submember);
                }
            }
            AdjustSize();
        }

        /// <summary>
        /// Hide members
        /// </summary>
        private void hideMembersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.RowCount <= 0)
                return;
            // Only direct members are removed; members of those members stay listed.
            Variable selectedVariable = listvars[dataGridView1.CurrentRow.Index];
            if (selectedVariable.SubMembers != null)
            {
                foreach (Variable submember in selectedVariable.SubMembers)
                {
                    if (listvars.Contains(submember))
                        listvars.Remove(submember);
                }
            }
            AdjustSize();
        }

        /// <summary>
        /// Cell mouse button event, change current cell
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Any mouse button, right included, makes the clicked cell current, so the context
            // menu acts on the row under the pointer; header clicks have index -1 and are ignored.
            if (e.RowIndex != -1 && e.ColumnIndex != -1)
                dataGridView1.CurrentCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        /// <summary>
        /// Creare member list (watch window), event
        /// </summary>
        private void createMemberListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no rows there is no current row to read.
            if(dataGridView1.RowCount <= 0)
                return;

            Variable var = listvars[dataGridView1.CurrentRow.Index];
            // The owner decides what to do; if nothing is subscribed the click has no effect.
            if (var != null)
                if (GridWatchRequested != null)
                    GridWatchRequested.Invoke(var);
        }

        /// <summary>
        /// The owner's handler receives the variable whose members it should show in a new watch
        /// window.
        /// </summary>
        public delegate void GridWatchForVariable(Variable v);
        public delegate void VariableValueModifiedEvent(Variable var);


        /// <summary>
        /// Create member list (watch window), event interface
        /// </summary>
        public event GridWatchForVariable GridWatchRequested;
        /// <summary>
        /// Raised after a value cell edit has been re-parsed, with the edited variable.
        /// </summary>
        public event VariableValueModifiedEvent VariableValueModified;

        /// <summary>
        /// Row index -1 is the column header, which is ignored.
        /// </summary>
        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Same as the "create member list" menu item, for a variable with members.
            if (e.RowIndex >= 0 && listvars[e.RowIndex].SubMembers != null && GridWatchRequested != null)
                GridWatchRequested.Invoke(listvars[e.RowIndex]);
        }

        private void dataGridView1_DataSourceChanged(object sender, EventArgs e)
        {
        }
    }
}

/*
 * Edits a trend's channels in a grid and writes them back only when OK is clicked. The constructor
 * fills the line style and width lists and collects the main window's variables by name. Setting
 * TrendChannels adds each channel's own variable to that set, rebuilds the Variable list and adds
 * one grid row per channel, in channel order. The grid events keep each colour button enabled only
 * while its Active box is ticked. buttonOK_Click reads row i back into channel i, so TrendChannels
 * must be set before OK is clicked.
 */
namespace CPSim.Forms {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using CPSim.Trends;

    /// <summary>
    /// Edits the channels of a trend (bound variable or fixed value, active, colour, line) and the
    /// window's settings. The channels are changed only by OK.
    /// </summary>
    public partial class TrendProperties : Form {
        /// <summary>
        /// Row i of the grid edits channels[i]; both are filled together by the TrendChannels
        /// setter.
        /// </summary>
        TrendChannels channels;
        // The main window's variables by name, offered in the Variable column.
        Dictionary<string, Variable> variables = new Dictionary<string, Variable>();

        public TrendProperties(TrendBase trend) {
            InitializeComponent();
            Text = trend.TypeName + " properties";
            colStyle.Items.AddRange(Enum.GetNames(typeof(ChannelLineStyle)));
            colThickness.Items.AddRange("1", "2", "3", "4", "5");
            // With no main form or no variable table, only the channels' own variables are
            // offered.
            if (Form1.CPSimForm != null && Form1.CPSimForm.Variables != null) {
                foreach (Variable v in Form1.CPSimForm.Variables.Values)
                    variables[v.Name] = v;
            }
        }

        public TrendChannels TrendChannels {
            get { return channels; }
            set {
                channels = value;
                // A channel's variable is added even if the main window lacks it, so its name can
                // be shown and mapped back on OK; if two variables share a name, the later one
                // replaces the earlier.
                foreach (ChannelData chan in channels) {
                    if (chan.Variable != null)
                        variables[chan.Variable.Name] = chan.Variable;
                }
                colVariable.Items.Clear();
                // The empty entry leaves a channel unbound; OK turns it back into a null Variable.
                colVariable.Items.Add("");
                colVariable.Items.AddRange(variables.Keys.OrderBy(n => n).ToArray());
                dataGridViewChannels.Rows.Clear();
                foreach (ChannelData chan in channels) {
                    // The rows were just cleared, so the returned row index equals the channel's
                    // index; the colour cell starts empty and SetColor fills it.
                    int row = dataGridViewChannels.Rows.Add(chan.Name, chan.Variable == null ? "" : chan.Variable.Name,
                        chan.Value, chan.Active, "", chan.LineStyle.ToString(), chan.LineThickness.ToString());
                    SetColor(row, chan.Color);
                    SetColorEnabled(row);
                }
            }
        }

        // The colour button shows the colour's name in that colour and keeps the colour in Tag.
        void SetColor(int row, Color color) {
            DataGridViewCell cell = dataGridViewChannels.Rows[row].Cells[colColor.Index];
            cell.Value = color.Name;
            cell.Tag = color;
            // Transparent text would be invisible, so it falls back to the normal text colour.
            cell.Style.ForeColor = (color == Color.Transparent) ? SystemColors.ControlText : color;
        }

        // Only an active channel's colour can be chosen.
        void SetColorEnabled(int row) {
            DataGridViewRow r = dataGridViewChannels.Rows[row];
            ((DataGridViewDisableButtonCell)r.Cells[colColor.Index]).Enabled = (bool)r.Cells[colActive.Index].Value;
            // Repaints the cell so the button's new enabled state shows at once.
            dataGridViewChannels.InvalidateCell(colColor.Index, row);
        }

        void dataGridViewChannels_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            // A check box change is committed at once, so the colour button follows it.
            if (dataGridViewChannels.CurrentCell is DataGridViewCheckBoxCell)
                dataGridViewChannels.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        void dataGridViewChannels_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            // A row index of -1 is the header row.
            if (e.RowIndex >= 0 && e.ColumnIndex == colActive.Index)
                SetColorEnabled(e.RowIndex);
        }

        void dataGridViewChannels_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0 || e.ColumnIndex != colColor.Index)
                return;
            var cell = (DataGridViewDisableButtonCell)dataGridViewChannels.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (!cell.Enabled)
                return;
            using (ColorDialog dlg = new ColorDialog()) {
                // Tag holds the Color stored by SetColor, so the dialog opens on the current
                // colour.
                dlg.Color = (Color)cell.Tag;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    SetColor(e.RowIndex, dlg.Color);
            }
        }

        void buttonOK_Click(object sender, EventArgs e) {
            // Commits any cell still being edited, so its value is read below.
            dataGridViewChannels.EndEdit();
            for (int i = 0; i < channels.Count; i++) {
                DataGridViewCellCollection cells = dataGridViewChannels.Rows[i].Cells;
                ChannelData chan = channels[i];
                string name = cells[colVariable.Index].Value as string;
                // A name chosen in the list is looked up in the same dictionary that filled the
                // list.
                chan.Variable = String.IsNullOrEmpty(name) ? null : variables[name];
                string text = cells[colValue.Index].Value as string;
                chan.Value = String.IsNullOrEmpty(text) ? null : text;
                chan.Active = (bool)cells[colActive.Index].Value;
                chan.Color = (Color)cells[colColor.Index].Tag;
                // Style and width are stored as text; for example, the width "3" is parsed to 3.
                chan.LineStyle = (ChannelLineStyle)Enum.Parse(typeof(ChannelLineStyle), (string)cells[colStyle.Index].Value);
                chan.LineThickness = int.Parse((string)cells[colThickness.Index].Value);
            }
        }
    }
}

using System;
using System.Windows.Forms;
using System.Drawing.Design;

namespace CPSim
{
    /// <summary>
    /// DataGridView Cell Editing (text editing)
    /// </summary>
    public class TextIOCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Initialization
        /// </summary>
        public TextIOCell() : base()
        {
        }

        /// <summary>
        /// Editing control initialization
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid creates this control from EditType; the cast result is not used.
            TextIOEditingControl ctlGridEngEdit = DataGridView.EditingControl as TextIOEditingControl;
        }

        /// <summary>
        /// Gets text box control type
        /// </summary>
        public override Type EditType
        {
            get
            {
                // The grid builds the in-place editor from this type whenever a cell is edited.
                return typeof(TextIOEditingControl);
            }
        }
    }

    /// <summary>
    /// Textbox control for editing text cell
    /// </summary>
    class TextIOEditingControl : DataGridViewTextBoxEditingControl, IDataGridViewEditingControl
    {
        /// <summary>
        /// Initialization
        /// </summary>
        public TextIOEditingControl() : base()
        {
        }
    }
}

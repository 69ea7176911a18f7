using System;
using System.Windows.Forms;

namespace CPSim
{
    /// <summary>
    /// DataGridView column
    /// </summary>
    public class TextIOColumn : DataGridViewColumn
    {
        public TextIOColumn() : base(new TextIOCell())
        {

        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a TextIOCell. 
                if (value != null && !value.GetType().IsAssignableFrom(typeof(TextIOCell)))
                {
                    throw new InvalidCastException("Must be a TextIOCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}

/*
 * A button column whose new cells are copies of a DataGridViewDisableButtonCell template.
 */
using System.Windows.Forms;

namespace CPSim.Trends
{
    public class DataGridViewDisableButtonColumn:DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}

using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace CPSim.Trends
{
    /// <summary>
    /// A button cell that can be disabled: it is then drawn greyed. The grid still reports clicks,
    /// so handlers check Enabled.
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        public bool Enabled { get; set; }

        public DataGridViewDisableButtonCell()
        {
            Enabled = true;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                    errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            using (SolidBrush brush = new SolidBrush(cellStyle.BackColor))
            {
                graphics.FillRectangle(brush, cellBounds);
            }
            PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);
            Rectangle button = cellBounds;
            button.Inflate(-2, -2);
            ButtonRenderer.DrawButton(graphics, button, PushButtonState.Disabled);
            TextRenderer.DrawText(graphics, formattedValue as string, cellStyle.Font, button, SystemColors.GrayText);
        }
    }
}

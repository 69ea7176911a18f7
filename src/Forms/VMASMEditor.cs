using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CPSim.Class;

namespace CPSim
{
	/// <summary>
	/// Code window of the advanced debugger: lists the code lines, marks the current debugging
	/// line and the lines with breakpoints. Double click or F9 toggles a breakpoint on the
	/// selected line; the other keys go to the debugger form.
	/// </summary>
	public partial class VMASMEditor : Form
	{
		public delegate void BreakpointToggledEvent(LineDebugInfo line);
		public delegate bool LineHasBreakpointDelegate(LineDebugInfo line);

		public event BreakpointToggledEvent BreakpointToggled;
		public LineHasBreakpointDelegate LineHasBreakpoint;

		private List<LineDebugInfo> code = new List<LineDebugInfo>();
		private LineDebugInfo currentLine = null;

		public VMASMEditor(AdvancedDebugForm debugForm)
		{
			InitializeComponent();
			// Opens beside the debugger window.
			Location = new Point(debugForm.Right, debugForm.Top);
			KeyDown += new KeyEventHandler(debugForm.AdvancedDebugForm_KeyDown);
		}

		public List<LineDebugInfo> Code
		{
			get { return code; }
			set
			{
				code = value;
				currentLine = null;
				lbCode.BeginUpdate();
				lbCode.Items.Clear();
				lbCode.Items.AddRange(code.ToArray());
				lbCode.EndUpdate();
			}
		}

		/// <summary>
		/// Marks the first line whose addresses hold the program counter; -1 or an address of no
		/// line clears the mark.
		/// </summary>
		public void SetCurrentDebuggingLine(int programCounter)
		{
			currentLine = programCounter < 0 ? null : code.Find(l => l.Addresses.Contains((uint)programCounter));
			int index = code.IndexOf(currentLine);
			if (index >= 0 && (index < lbCode.TopIndex || index >= lbCode.TopIndex + lbCode.ClientSize.Height / lbCode.ItemHeight))
			{
				lbCode.TopIndex = Math.Max(0, index - 3);
			}
			lbCode.Invalidate();
		}

		public LineDebugInfo GetCurrentDebuggingLine()
		{
			return currentLine;
		}

		private void ToggleBreakpoint()
		{
			LineDebugInfo line = lbCode.SelectedItem as LineDebugInfo;
			if (line != null && BreakpointToggled != null)
			{
				BreakpointToggled(line);
				lbCode.Invalidate();
			}
		}

		private void lbCode_DoubleClick(object sender, EventArgs e)
		{
			ToggleBreakpoint();
		}

		private void VMASMEditor_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F9)
			{
				ToggleBreakpoint();
				e.Handled = true;
			}
		}

		/// <summary>
		/// The current line has a yellow background, a breakpoint line a red dot in the margin.
		/// </summary>
		private void lbCode_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				return;
			}
			LineDebugInfo line = (LineDebugInfo)lbCode.Items[e.Index];
			bool selected = (e.State & DrawItemState.Selected) != 0;
			Color back = line == currentLine ? Color.Yellow : (selected ? SystemColors.Highlight : lbCode.BackColor);
			Color fore = selected && line != currentLine ? SystemColors.HighlightText : lbCode.ForeColor;
			using (Brush b = new SolidBrush(back))
			{
				e.Graphics.FillRectangle(b, e.Bounds);
			}
			if (LineHasBreakpoint != null && LineHasBreakpoint(line))
			{
				e.Graphics.FillEllipse(Brushes.Red, e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
			}
			Rectangle textBounds = new Rectangle(e.Bounds.Left + 16, e.Bounds.Top, e.Bounds.Width - 16, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, line.LineText, lbCode.Font, textBounds, fore, TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix | TextFormatFlags.ExpandTabs);
		}
	}
}

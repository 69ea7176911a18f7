namespace CPSim
{
	partial class VMASMEditor
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbCode = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lbCode
			// 
			this.lbCode.BackColor = System.Drawing.SystemColors.Window;
			this.lbCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbCode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbCode.Font = new System.Drawing.Font("Courier New", 9F);
			this.lbCode.IntegralHeight = false;
			this.lbCode.ItemHeight = 16;
			this.lbCode.Location = new System.Drawing.Point(0, 0);
			this.lbCode.Name = "lbCode";
			this.lbCode.Size = new System.Drawing.Size(380, 360);
			this.lbCode.TabIndex = 0;
			this.lbCode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbCode_DrawItem);
			this.lbCode.DoubleClick += new System.EventHandler(this.lbCode_DoubleClick);
			// 
			// VMASMEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(380, 360);
			this.Controls.Add(this.lbCode);
			this.KeyPreview = true;
			this.Name = "VMASMEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Code";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VMASMEditor_KeyDown);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListBox lbCode;
	}
}

namespace CPSim
{
	partial class TaskState
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblTaskValue = new System.Windows.Forms.Label();
			this.lblCycleValue = new System.Windows.Forms.Label();
			this.lblStateValue = new System.Windows.Forms.Label();
			this.timerRefresh = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Text = "Task:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 30);
			this.label2.Name = "label2";
			this.label2.Text = "Cycle time:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 52);
			this.label3.Name = "label3";
			this.label3.Text = "State:";
			// 
			// lblTaskValue
			// 
			this.lblTaskValue.AutoSize = true;
			this.lblTaskValue.Location = new System.Drawing.Point(100, 8);
			this.lblTaskValue.Name = "lblTaskValue";
			// 
			// lblCycleValue
			// 
			this.lblCycleValue.AutoSize = true;
			this.lblCycleValue.Location = new System.Drawing.Point(100, 30);
			this.lblCycleValue.Name = "lblCycleValue";
			// 
			// lblStateValue
			// 
			this.lblStateValue.AutoSize = true;
			this.lblStateValue.Location = new System.Drawing.Point(100, 52);
			this.lblStateValue.Name = "lblStateValue";
			// 
			// timerRefresh
			// 
			this.timerRefresh.Enabled = true;
			this.timerRefresh.Interval = 250;
			this.timerRefresh.Tick += new System.EventHandler(this.timerRefresh_Tick);
			// 
			// TaskState
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(220, 76);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblTaskValue);
			this.Controls.Add(this.lblCycleValue);
			this.Controls.Add(this.lblStateValue);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "TaskState";
			this.ShowInTaskbar = false;
			this.Text = "Task";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblTaskValue;
		private System.Windows.Forms.Label lblCycleValue;
		private System.Windows.Forms.Label lblStateValue;
		private System.Windows.Forms.Timer timerRefresh;
	}
}

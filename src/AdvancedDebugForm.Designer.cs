namespace CPSim
{
	partial class AdvancedDebugForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedDebugForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDebugPause = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugStepInto = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugStepOut = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugStepOver = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugRestart = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugContinue = new System.Windows.Forms.ToolStripButton();
			this.toolStripDebugCycleByCycle = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripComboBoxTasks = new System.Windows.Forms.ToolStripComboBox();
			this.toolShowVMASM = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonVM = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonTask = new System.Windows.Forms.ToolStripButton();
			this.toolShowTempVars = new System.Windows.Forms.ToolStripButton();
			this.toolStripAdvancedDebuggingWindow = new System.Windows.Forms.ToolStripButton();
			this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.grpRegisters = new System.Windows.Forms.GroupBox();
			this.txtInstructionInfo = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtCycleStartAddress = new System.Windows.Forms.TextBox();
			this.txtDataOffsetRegister = new System.Windows.Forms.TextBox();
			this.txtProgramCounter = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.lbDataOffsetStack = new System.Windows.Forms.ListBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.lbCallStack = new System.Windows.Forms.ListBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageAuto = new System.Windows.Forms.TabPage();
			this.varViewGridView = new System.Windows.Forms.DataGridView();
			this.colVariable = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colValue = new TextIOColumn();
			this.addOrRemoveVar = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiAddVariable = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiDelVariable = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPageMemory = new System.Windows.Forms.TabPage();
			this.bSaveMemory = new System.Windows.Forms.Button();
			this.numMemoryAddress = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.rtxtMemory = new System.Windows.Forms.RichTextBox();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.textIOColumn1 = new TextIOColumn();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.toolStrip1.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.grpRegisters.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPageAuto.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.varViewGridView)).BeginInit();
			this.addOrRemoveVar.SuspendLayout();
			this.tabPageMemory.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMemoryAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripSeparator1,
			this.toolStripDebugPause,
			this.toolStripDebugStepInto,
			this.toolStripDebugStepOut,
			this.toolStripDebugStepOver,
			this.toolStripDebugRestart,
			this.toolStripDebugContinue,
			this.toolStripDebugCycleByCycle,
			this.toolStripSeparator2,
			this.toolStripComboBoxTasks,
			this.toolShowVMASM,
			this.toolStripButtonVM,
			this.toolStripButtonTask,
			this.toolShowTempVars,
			this.toolStripAdvancedDebuggingWindow});
			this.toolStrip1.Location = new System.Drawing.Point(4, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(449, 28);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 28);
			// 
			// toolStripDebugPause
			// 
			this.toolStripDebugPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugPause.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugPause.Image")));
			this.toolStripDebugPause.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDebugPause.Name = "toolStripDebugPause";
			this.toolStripDebugPause.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugPause.Text = "Pause";
			this.toolStripDebugPause.Click += new System.EventHandler(this.toolStripDebugPause_Click);
			// 
			// toolStripDebugStepInto
			// 
			this.toolStripDebugStepInto.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugStepInto.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugStepInto.Image")));
			this.toolStripDebugStepInto.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDebugStepInto.Name = "toolStripDebugStepInto";
			this.toolStripDebugStepInto.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugStepInto.Text = "Step into";
			this.toolStripDebugStepInto.ToolTipText = "Step into";
			this.toolStripDebugStepInto.Click += new System.EventHandler(this.toolStripDebugStepInto_Click);
			// 
			// toolStripDebugStepOut
			// 
			this.toolStripDebugStepOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugStepOut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugStepOut.Image")));
			this.toolStripDebugStepOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDebugStepOut.Name = "toolStripDebugStepOut";
			this.toolStripDebugStepOut.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugStepOut.Text = "Step out";
			this.toolStripDebugStepOut.ToolTipText = "Step out";
			this.toolStripDebugStepOut.Click += new System.EventHandler(this.toolStripDebugStepOut_Click);
			// 
			// toolStripDebugStepOver
			// 
			this.toolStripDebugStepOver.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugStepOver.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugStepOver.Image")));
			this.toolStripDebugStepOver.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripDebugStepOver.Name = "toolStripDebugStepOver";
			this.toolStripDebugStepOver.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugStepOver.Text = "Step over";
			this.toolStripDebugStepOver.ToolTipText = "Step over";
			this.toolStripDebugStepOver.Click += new System.EventHandler(this.toolStripDebugStepOver_Click);
			// 
			// toolStripDebugRestart
			// 
			this.toolStripDebugRestart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugRestart.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugRestart.Image")));
			this.toolStripDebugRestart.ImageTransparentColor = System.Drawing.Color.Black;
			this.toolStripDebugRestart.Name = "toolStripDebugRestart";
			this.toolStripDebugRestart.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugRestart.Text = "Restart";
			this.toolStripDebugRestart.ToolTipText = "Restart";
			this.toolStripDebugRestart.Visible = false;
			this.toolStripDebugRestart.Click += new System.EventHandler(this.toolStripDebugRestart_Click);
			// 
			// toolStripDebugContinue
			// 
			this.toolStripDebugContinue.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugContinue.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugContinue.Image")));
			this.toolStripDebugContinue.ImageTransparentColor = System.Drawing.Color.Black;
			this.toolStripDebugContinue.Name = "toolStripDebugContinue";
			this.toolStripDebugContinue.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugContinue.Text = "Continue";
			this.toolStripDebugContinue.ToolTipText = "Continue";
			this.toolStripDebugContinue.Click += new System.EventHandler(this.toolStripDebugContinue_Click);
			// 
			// toolStripDebugCycleByCycle
			// 
			this.toolStripDebugCycleByCycle.CheckOnClick = true;
			this.toolStripDebugCycleByCycle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDebugCycleByCycle.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDebugCycleByCycle.Image")));
			this.toolStripDebugCycleByCycle.ImageTransparentColor = System.Drawing.Color.Black;
			this.toolStripDebugCycleByCycle.Name = "toolStripDebugCycleByCycle";
			this.toolStripDebugCycleByCycle.Size = new System.Drawing.Size(29, 25);
			this.toolStripDebugCycleByCycle.Text = "Cycle by cycle";
			this.toolStripDebugCycleByCycle.ToolTipText = "Cycle by cycle";
			this.toolStripDebugCycleByCycle.CheckedChanged += new System.EventHandler(this.toolStripDebugCycleByCycle_CheckedChanged);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 28);
			// 
			// toolStripComboBoxTasks
			// 
			this.toolStripComboBoxTasks.AutoSize = false;
			this.toolStripComboBoxTasks.Name = "toolStripComboBoxTasks";
			this.toolStripComboBoxTasks.Size = new System.Drawing.Size(80, 28);
			this.toolStripComboBoxTasks.TextChanged += new System.EventHandler(this.toolStripComboBoxTasks_TextChanged);
			// 
			// toolShowVMASM
			// 
			this.toolShowVMASM.CheckOnClick = true;
			this.toolShowVMASM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolShowVMASM.Image = ((System.Drawing.Image)(resources.GetObject("toolShowVMASM.Image")));
			this.toolShowVMASM.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolShowVMASM.Name = "toolShowVMASM";
			this.toolShowVMASM.Size = new System.Drawing.Size(48, 25);
			this.toolShowVMASM.Text = "Code";
			this.toolShowVMASM.ToolTipText = "Code window";
			this.toolShowVMASM.CheckedChanged += new System.EventHandler(this.toolShowVMASM_CheckedChanged);
			// 
			// toolStripButtonVM
			// 
			this.toolStripButtonVM.CheckOnClick = true;
			this.toolStripButtonVM.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonVM.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonVM.Image")));
			this.toolStripButtonVM.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonVM.Name = "toolStripButtonVM";
			this.toolStripButtonVM.Size = new System.Drawing.Size(35, 25);
			this.toolStripButtonVM.Text = "VM";
			this.toolStripButtonVM.ToolTipText = "Debug VMASM code";
			this.toolStripButtonVM.CheckedChanged += new System.EventHandler(this.toolStripButtonVM_CheckedChanged);
			// 
			// toolStripButtonTask
			// 
			this.toolStripButtonTask.CheckOnClick = true;
			this.toolStripButtonTask.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButtonTask.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonTask.Image")));
			this.toolStripButtonTask.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonTask.Name = "toolStripButtonTask";
			this.toolStripButtonTask.Size = new System.Drawing.Size(40, 25);
			this.toolStripButtonTask.Text = "Task";
			this.toolStripButtonTask.ToolTipText = "Task window";
			this.toolStripButtonTask.CheckedChanged += new System.EventHandler(this.toolStripButtonTask_CheckedChanged);
			// 
			// toolShowTempVars
			// 
			this.toolShowTempVars.CheckOnClick = true;
			this.toolShowTempVars.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolShowTempVars.Image = ((System.Drawing.Image)(resources.GetObject("toolShowTempVars.Image")));
			this.toolShowTempVars.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolShowTempVars.Name = "toolShowTempVars";
			this.toolShowTempVars.Size = new System.Drawing.Size(45, 25);
			this.toolShowTempVars.Text = "Auto";
			this.toolShowTempVars.ToolTipText = "Show automatic variables";
			this.toolShowTempVars.CheckedChanged += new System.EventHandler(this.toolShowTempVars_CheckedChanged);
			// 
			// toolStripAdvancedDebuggingWindow
			// 
			this.toolStripAdvancedDebuggingWindow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripAdvancedDebuggingWindow.Image = ((System.Drawing.Image)(resources.GetObject("toolStripAdvancedDebuggingWindow.Image")));
			this.toolStripAdvancedDebuggingWindow.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripAdvancedDebuggingWindow.Name = "toolStripAdvancedDebuggingWindow";
			this.toolStripAdvancedDebuggingWindow.Size = new System.Drawing.Size(29, 24);
			this.toolStripAdvancedDebuggingWindow.Text = "toolStripButton1";
			this.toolStripAdvancedDebuggingWindow.Visible = false;
			this.toolStripAdvancedDebuggingWindow.CheckedChanged += new System.EventHandler(this.toolStripAdvancedDebuggingWindow_CheckedChanged);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.Controls.Add(this.tableLayoutPanel1);
			this.toolStripContainer1.ContentPanel.Margin = new System.Windows.Forms.Padding(4);
			this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(473, 500);
			this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer1.Margin = new System.Windows.Forms.Padding(4);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.Size = new System.Drawing.Size(473, 528);
			this.toolStripContainer1.TabIndex = 1;
			this.toolStripContainer1.Text = "toolStripContainer1";
			// 
			// toolStripContainer1.TopToolStripPanel
			// 
			this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.grpRegisters, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 160F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 123F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(473, 500);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// grpRegisters
			// 
			this.grpRegisters.Controls.Add(this.txtInstructionInfo);
			this.grpRegisters.Controls.Add(this.label4);
			this.grpRegisters.Controls.Add(this.txtCycleStartAddress);
			this.grpRegisters.Controls.Add(this.txtDataOffsetRegister);
			this.grpRegisters.Controls.Add(this.txtProgramCounter);
			this.grpRegisters.Controls.Add(this.label3);
			this.grpRegisters.Controls.Add(this.label2);
			this.grpRegisters.Controls.Add(this.label1);
			this.grpRegisters.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpRegisters.Location = new System.Drawing.Point(4, 4);
			this.grpRegisters.Margin = new System.Windows.Forms.Padding(4);
			this.grpRegisters.Name = "grpRegisters";
			this.grpRegisters.Padding = new System.Windows.Forms.Padding(4);
			this.grpRegisters.Size = new System.Drawing.Size(465, 152);
			this.grpRegisters.TabIndex = 0;
			this.grpRegisters.TabStop = false;
			this.grpRegisters.Text = "Registers";
			// 
			// txtInstructionInfo
			// 
			this.txtInstructionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtInstructionInfo.Location = new System.Drawing.Point(141, 87);
			this.txtInstructionInfo.Margin = new System.Windows.Forms.Padding(4);
			this.txtInstructionInfo.Multiline = true;
			this.txtInstructionInfo.Name = "txtInstructionInfo";
			this.txtInstructionInfo.ReadOnly = true;
			this.txtInstructionInfo.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtInstructionInfo.Size = new System.Drawing.Size(311, 64);
			this.txtInstructionInfo.TabIndex = 7;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(15, 111);
			this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(114, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Current instruction:";
			// 
			// txtCycleStartAddress
			// 
			this.txtCycleStartAddress.Location = new System.Drawing.Point(141, 55);
			this.txtCycleStartAddress.Margin = new System.Windows.Forms.Padding(4);
			this.txtCycleStartAddress.Name = "txtCycleStartAddress";
			this.txtCycleStartAddress.ReadOnly = true;
			this.txtCycleStartAddress.Size = new System.Drawing.Size(93, 22);
			this.txtCycleStartAddress.TabIndex = 5;
			// 
			// txtDataOffsetRegister
			// 
			this.txtDataOffsetRegister.Location = new System.Drawing.Point(359, 23);
			this.txtDataOffsetRegister.Margin = new System.Windows.Forms.Padding(4);
			this.txtDataOffsetRegister.Name = "txtDataOffsetRegister";
			this.txtDataOffsetRegister.ReadOnly = true;
			this.txtDataOffsetRegister.Size = new System.Drawing.Size(93, 22);
			this.txtDataOffsetRegister.TabIndex = 4;
			// 
			// txtProgramCounter
			// 
			this.txtProgramCounter.Location = new System.Drawing.Point(141, 23);
			this.txtProgramCounter.Margin = new System.Windows.Forms.Padding(4);
			this.txtProgramCounter.Name = "txtProgramCounter";
			this.txtProgramCounter.ReadOnly = true;
			this.txtProgramCounter.Size = new System.Drawing.Size(93, 22);
			this.txtProgramCounter.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(15, 58);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(93, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Cycle starts at:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(268, 26);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(74, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Data offset:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 26);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Program counter:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tableLayoutPanel2);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(4, 164);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox1.Size = new System.Drawing.Size(465, 115);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Stacks";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.groupBox3, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(4, 19);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(457, 92);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.lbDataOffsetStack);
			this.groupBox2.Location = new System.Drawing.Point(4, 4);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox2.Size = new System.Drawing.Size(173, 82);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Data segment";
			// 
			// lbDataOffsetStack
			// 
			this.lbDataOffsetStack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbDataOffsetStack.FormattingEnabled = true;
			this.lbDataOffsetStack.ItemHeight = 16;
			this.lbDataOffsetStack.Location = new System.Drawing.Point(4, 19);
			this.lbDataOffsetStack.Margin = new System.Windows.Forms.Padding(4);
			this.lbDataOffsetStack.Name = "lbDataOffsetStack";
			this.lbDataOffsetStack.Size = new System.Drawing.Size(165, 59);
			this.lbDataOffsetStack.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.lbCallStack);
			this.groupBox3.Location = new System.Drawing.Point(232, 4);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox3.Size = new System.Drawing.Size(173, 82);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Call stack";
			// 
			// lbCallStack
			// 
			this.lbCallStack.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbCallStack.FormattingEnabled = true;
			this.lbCallStack.ItemHeight = 16;
			this.lbCallStack.Location = new System.Drawing.Point(4, 19);
			this.lbCallStack.Margin = new System.Windows.Forms.Padding(4);
			this.lbCallStack.Name = "lbCallStack";
			this.lbCallStack.Size = new System.Drawing.Size(165, 59);
			this.lbCallStack.TabIndex = 0;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageAuto);
			this.tabControl1.Controls.Add(this.tabPageMemory);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(4, 287);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(465, 210);
			this.tabControl1.TabIndex = 6;
			// 
			// tabPageAuto
			// 
			this.tabPageAuto.Controls.Add(this.varViewGridView);
			this.tabPageAuto.Location = new System.Drawing.Point(4, 25);
			this.tabPageAuto.Margin = new System.Windows.Forms.Padding(4);
			this.tabPageAuto.Name = "tabPageAuto";
			this.tabPageAuto.Padding = new System.Windows.Forms.Padding(4);
			this.tabPageAuto.Size = new System.Drawing.Size(457, 181);
			this.tabPageAuto.TabIndex = 1;
			this.tabPageAuto.Text = "Auto variables";
			this.tabPageAuto.UseVisualStyleBackColor = true;
			// 
			// varViewGridView
			// 
			this.varViewGridView.AllowDrop = true;
			this.varViewGridView.AllowUserToAddRows = false;
			this.varViewGridView.AllowUserToDeleteRows = false;
			this.varViewGridView.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.varViewGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.varViewGridView.ColumnHeadersHeight = 29;
			this.varViewGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colVariable,
			this.colValue});
			this.varViewGridView.ContextMenuStrip = this.addOrRemoveVar;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.varViewGridView.DefaultCellStyle = dataGridViewCellStyle2;
			this.varViewGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.varViewGridView.Location = new System.Drawing.Point(4, 4);
			this.varViewGridView.Margin = new System.Windows.Forms.Padding(4);
			this.varViewGridView.MultiSelect = false;
			this.varViewGridView.Name = "varViewGridView";
			this.varViewGridView.RowHeadersVisible = false;
			this.varViewGridView.RowHeadersWidth = 51;
			this.varViewGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.varViewGridView.Size = new System.Drawing.Size(449, 173);
			this.varViewGridView.TabIndex = 1;
			// 
			// colVariable
			// 
			this.colVariable.DataPropertyName = "ShortName";
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.colVariable.DefaultCellStyle = dataGridViewCellStyle3;
			this.colVariable.Frozen = true;
			this.colVariable.HeaderText = "Variable";
			this.colVariable.MinimumWidth = 25;
			this.colVariable.Name = "colVariable";
			this.colVariable.ReadOnly = true;
			this.colVariable.Width = 75;
			// 
			// colValue
			// 
			this.colValue.DataPropertyName = "DisplayValue";
			this.colValue.Frozen = true;
			this.colValue.HeaderText = "Value";
			this.colValue.MinimumWidth = 25;
			this.colValue.Name = "colValue";
			this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.colValue.Width = 75;
			// 
			// addOrRemoveVar
			// 
			this.addOrRemoveVar.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.addOrRemoveVar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiAddVariable,
			this.tsmiDelVariable});
			this.addOrRemoveVar.Name = "addOrRemoveVar";
			this.addOrRemoveVar.Size = new System.Drawing.Size(191, 52);
			// 
			// tsmiAddVariable
			// 
			this.tsmiAddVariable.Name = "tsmiAddVariable";
			this.tsmiAddVariable.Size = new System.Drawing.Size(190, 24);
			this.tsmiAddVariable.Text = "Add Variable";
			this.tsmiAddVariable.Click += new System.EventHandler(this.AddVariableAction);
			// 
			// tsmiDelVariable
			// 
			this.tsmiDelVariable.Name = "tsmiDelVariable";
			this.tsmiDelVariable.Size = new System.Drawing.Size(190, 24);
			this.tsmiDelVariable.Text = "Remove Variable";
			this.tsmiDelVariable.Click += new System.EventHandler(this.RemoveVariableAction);
			// 
			// tabPageMemory
			// 
			this.tabPageMemory.Controls.Add(this.bSaveMemory);
			this.tabPageMemory.Controls.Add(this.numMemoryAddress);
			this.tabPageMemory.Controls.Add(this.label5);
			this.tabPageMemory.Controls.Add(this.rtxtMemory);
			this.tabPageMemory.Location = new System.Drawing.Point(4, 25);
			this.tabPageMemory.Margin = new System.Windows.Forms.Padding(4);
			this.tabPageMemory.Name = "tabPageMemory";
			this.tabPageMemory.Padding = new System.Windows.Forms.Padding(4);
			this.tabPageMemory.Size = new System.Drawing.Size(457, 181);
			this.tabPageMemory.TabIndex = 0;
			this.tabPageMemory.Text = "Memory";
			this.tabPageMemory.UseVisualStyleBackColor = true;
			// 
			// bSaveMemory
			// 
			this.bSaveMemory.Image = ((System.Drawing.Image)(resources.GetObject("bSaveMemory.Image")));
			this.bSaveMemory.Location = new System.Drawing.Point(413, 12);
			this.bSaveMemory.Margin = new System.Windows.Forms.Padding(4);
			this.bSaveMemory.Name = "bSaveMemory";
			this.bSaveMemory.Size = new System.Drawing.Size(32, 28);
			this.bSaveMemory.TabIndex = 9;
			this.toolTip1.SetToolTip(this.bSaveMemory, "Dump memory");
			this.bSaveMemory.UseVisualStyleBackColor = true;
			this.bSaveMemory.Click += new System.EventHandler(this.bSaveMemory_Click);
			// 
			// numMemoryAddress
			// 
			this.numMemoryAddress.Hexadecimal = true;
			this.numMemoryAddress.Increment = new decimal(new int[] {
			256,
			0,
			0,
			0});
			this.numMemoryAddress.Location = new System.Drawing.Point(85, 16);
			this.numMemoryAddress.Margin = new System.Windows.Forms.Padding(4);
			this.numMemoryAddress.Maximum = new decimal(new int[] {
			1215752192,
			23,
			0,
			0});
			this.numMemoryAddress.Name = "numMemoryAddress";
			this.numMemoryAddress.Size = new System.Drawing.Size(160, 22);
			this.numMemoryAddress.TabIndex = 8;
			this.numMemoryAddress.ValueChanged += new System.EventHandler(this.numMemoryAddress_ValueChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(13, 20);
			this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(61, 16);
			this.label5.TabIndex = 7;
			this.label5.Text = "Address:";
			// 
			// rtxtMemory
			// 
			this.rtxtMemory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.rtxtMemory.Location = new System.Drawing.Point(8, 48);
			this.rtxtMemory.Margin = new System.Windows.Forms.Padding(4);
			this.rtxtMemory.Name = "rtxtMemory";
			this.rtxtMemory.ReadOnly = true;
			this.rtxtMemory.Size = new System.Drawing.Size(437, 110);
			this.rtxtMemory.TabIndex = 6;
			this.rtxtMemory.Text = "";
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.DataPropertyName = "ShortName";
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewTextBoxColumn1.Frozen = true;
			this.dataGridViewTextBoxColumn1.HeaderText = "Variable";
			this.dataGridViewTextBoxColumn1.MinimumWidth = 25;
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Width = 75;
			// 
			// textIOColumn1
			// 
			this.textIOColumn1.DataPropertyName = "DisplayValue";
			this.textIOColumn1.Frozen = true;
			this.textIOColumn1.HeaderText = "Value";
			this.textIOColumn1.MinimumWidth = 25;
			this.textIOColumn1.Name = "textIOColumn1";
			this.textIOColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			this.textIOColumn1.Width = 75;
			// 
			// AdvancedDebugForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(473, 528);
			this.Controls.Add(this.toolStripContainer1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.KeyPreview = true;
			this.Margin = new System.Windows.Forms.Padding(4);
			this.Name = "AdvancedDebugForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Advanced debugging";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedDebugForm_FormClosing);
			this.Shown += new System.EventHandler(this.AdvancedDebugForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AdvancedDebugForm_KeyDown);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.TopToolStripPanel.PerformLayout();
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.grpRegisters.ResumeLayout(false);
			this.grpRegisters.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPageAuto.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.varViewGridView)).EndInit();
			this.addOrRemoveVar.ResumeLayout(false);
			this.tabPageMemory.ResumeLayout(false);
			this.tabPageMemory.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMemoryAddress)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.GroupBox grpRegisters;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCycleStartAddress;
		private System.Windows.Forms.TextBox txtDataOffsetRegister;
		private System.Windows.Forms.TextBox txtProgramCounter;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListBox lbDataOffsetStack;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ListBox lbCallStack;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton toolShowVMASM;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxTasks;
		private System.Windows.Forms.ToolStripButton toolShowTempVars;
		private System.Windows.Forms.TextBox txtInstructionInfo;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPageMemory;
		private System.Windows.Forms.NumericUpDown numMemoryAddress;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RichTextBox rtxtMemory;
		private System.Windows.Forms.TabPage tabPageAuto;
		public System.Windows.Forms.DataGridView varViewGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn colVariable;
		private TextIOColumn colValue;
		private System.Windows.Forms.ContextMenuStrip addOrRemoveVar;
		private System.Windows.Forms.ToolStripMenuItem tsmiAddVariable;
		private System.Windows.Forms.ToolStripMenuItem tsmiDelVariable;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private TextIOColumn textIOColumn1;
		private System.Windows.Forms.Button bSaveMemory;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ToolStripButton toolStripButtonVM;
		private System.Windows.Forms.ToolStripButton toolStripButtonTask;
		private System.Windows.Forms.ToolStripButton toolStripDebugPause;
		private System.Windows.Forms.ToolStripButton toolStripDebugStepInto;
		private System.Windows.Forms.ToolStripButton toolStripDebugStepOut;
		private System.Windows.Forms.ToolStripButton toolStripDebugStepOver;
		private System.Windows.Forms.ToolStripButton toolStripDebugRestart;
		private System.Windows.Forms.ToolStripButton toolStripDebugContinue;
		private System.Windows.Forms.ToolStripButton toolStripDebugCycleByCycle;
		private System.Windows.Forms.ToolStripButton toolStripAdvancedDebuggingWindow;
	}
}

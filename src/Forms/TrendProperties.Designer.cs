namespace CPSim.Forms {

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CPSim.Trends;

    partial class TrendProperties {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.dataGridViewChannels = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVariable = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActive = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colColor = new CPSim.Trends.DataGridViewDisableButtonColumn();
            this.colStyle = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colThickness = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelInterval = new System.Windows.Forms.Label();
            this.numericUpDownSampleInterval = new System.Windows.Forms.NumericUpDown();
            this.chkAspectRatio = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewChannels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSampleInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewChannels
            // 
            this.dataGridViewChannels.AllowUserToAddRows = false;
            this.dataGridViewChannels.AllowUserToDeleteRows = false;
            this.dataGridViewChannels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewChannels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colVariable,
            this.colValue,
            this.colActive,
            this.colColor,
            this.colStyle,
            this.colThickness});
            this.dataGridViewChannels.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewChannels.Name = "dataGridViewChannels";
            this.dataGridViewChannels.RowHeadersVisible = false;
            this.dataGridViewChannels.Size = new System.Drawing.Size(596, 160);
            this.dataGridViewChannels.TabIndex = 0;
            this.dataGridViewChannels.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewChannels_CellContentClick);
            this.dataGridViewChannels.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewChannels_CellValueChanged);
            this.dataGridViewChannels.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewChannels_CurrentCellDirtyStateChanged);
            // 
            // colName
            // 
            this.colName.HeaderText = "Channel";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 60;
            // 
            // colVariable
            // 
            this.colVariable.HeaderText = "Variable";
            this.colVariable.Name = "colVariable";
            this.colVariable.Width = 160;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Width = 80;
            // 
            // colActive
            // 
            this.colActive.HeaderText = "Active";
            this.colActive.Name = "colActive";
            this.colActive.Width = 45;
            // 
            // colColor
            // 
            this.colColor.HeaderText = "Colour";
            this.colColor.Name = "colColor";
            this.colColor.Width = 90;
            // 
            // colStyle
            // 
            this.colStyle.HeaderText = "Line";
            this.colStyle.Name = "colStyle";
            this.colStyle.Width = 80;
            // 
            // colThickness
            // 
            this.colThickness.HeaderText = "Width";
            this.colThickness.Name = "colThickness";
            this.colThickness.Width = 50;
            // 
            // labelTitle
            // 
            this.labelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(12, 185);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Text = "Title:";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxTitle.Location = new System.Drawing.Point(150, 182);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(250, 20);
            this.textBoxTitle.TabIndex = 1;
            // 
            // labelInterval
            // 
            this.labelInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(12, 213);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Text = "Sample every (cycles):";
            // 
            // numericUpDownSampleInterval
            // 
            this.numericUpDownSampleInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numericUpDownSampleInterval.Location = new System.Drawing.Point(150, 210);
            this.numericUpDownSampleInterval.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numericUpDownSampleInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownSampleInterval.Name = "numericUpDownSampleInterval";
            this.numericUpDownSampleInterval.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownSampleInterval.TabIndex = 2;
            this.numericUpDownSampleInterval.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chkAspectRatio
            // 
            this.chkAspectRatio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAspectRatio.AutoSize = true;
            this.chkAspectRatio.Location = new System.Drawing.Point(250, 211);
            this.chkAspectRatio.Name = "chkAspectRatio";
            this.chkAspectRatio.TabIndex = 3;
            this.chkAspectRatio.Text = "Keep aspect ratio";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(452, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(533, 208);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            // 
            // TrendProperties
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(620, 243);
            this.Controls.Add(this.dataGridViewChannels);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelInterval);
            this.Controls.Add(this.numericUpDownSampleInterval);
            this.Controls.Add(this.chkAspectRatio);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "TrendProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trend properties";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewChannels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSampleInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DataGridView dataGridViewChannels;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewComboBoxColumn colVariable;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewCheckBoxColumn colActive;
        private DataGridViewDisableButtonColumn colColor;
        private DataGridViewComboBoxColumn colStyle;
        private DataGridViewComboBoxColumn colThickness;
        private Label labelTitle;
        public TextBox textBoxTitle;
        private Label labelInterval;
        public NumericUpDown numericUpDownSampleInterval;
        public CheckBox chkAspectRatio;
        private Button buttonOK;
        private Button buttonCancel;
    }
}

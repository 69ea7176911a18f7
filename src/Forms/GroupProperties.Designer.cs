namespace CPSim
{
    partial class GroupProperties
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.radioCtrlPanel = new System.Windows.Forms.RadioButton();
            this.radioVarList = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblGroupName
            // 
            this.lblGroupName.AutoSize = true;
            this.lblGroupName.Location = new System.Drawing.Point(12, 15);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Text = "Name:";
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(80, 12);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(200, 20);
            this.txtGroupName.TabIndex = 0;
            // 
            // radioCtrlPanel
            // 
            this.radioCtrlPanel.AutoSize = true;
            this.radioCtrlPanel.Location = new System.Drawing.Point(80, 42);
            this.radioCtrlPanel.Name = "radioCtrlPanel";
            this.radioCtrlPanel.TabIndex = 1;
            this.radioCtrlPanel.Text = "Control panel";
            // 
            // radioVarList
            // 
            this.radioVarList.AutoSize = true;
            this.radioVarList.Checked = true;
            this.radioVarList.Location = new System.Drawing.Point(80, 65);
            this.radioVarList.Name = "radioVarList";
            this.radioVarList.TabIndex = 2;
            this.radioVarList.TabStop = true;
            this.radioVarList.Text = "Variable list";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(124, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // GroupProperties
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 133);
            this.Controls.Add(this.lblGroupName);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.radioCtrlPanel);
            this.Controls.Add(this.radioVarList);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Group properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblGroupName;
        public System.Windows.Forms.TextBox txtGroupName;
        public System.Windows.Forms.RadioButton radioCtrlPanel;
        public System.Windows.Forms.RadioButton radioVarList;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}

namespace CPSim
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.treeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Pause", null, this.pauseToolStripMenuItem_Click);
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                new System.Windows.Forms.ToolStripMenuItem("&File", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Open project...", null, this.openToolStripMenuItem_Click),
                    new System.Windows.Forms.ToolStripMenuItem("E&xit", null, this.exitToolStripMenuItem_Click)),
                new System.Windows.Forms.ToolStripMenuItem("&Simulation", null,
                    new System.Windows.Forms.ToolStripMenuItem("&Start", null, this.startToolStripMenuItem_Click),
                    this.pauseToolStripMenuItem,
                    new System.Windows.Forms.ToolStripMenuItem("S&top", null, this.stopToolStripMenuItem_Click)),
                this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem("&Windows", null,
                    new System.Windows.Forms.ToolStripMenuItem("New &watch list", null, this.newWatchListToolStripMenuItem_Click),
                    new System.Windows.Forms.ToolStripMenuItem("New &trend", null, this.newTrendToolStripMenuItem_Click),
                    new System.Windows.Forms.ToolStripMenuItem("New &XY trend", null, this.newXYTrendToolStripMenuItem_Click),
                    new System.Windows.Forms.ToolStripMenuItem("&Advanced debugging", null, this.advancedDebuggingToolStripMenuItem_Click))});
            this.menuStrip1.MdiWindowListItem = this.windowsToolStripMenuItem;
            // 
            // toolStrip1 (takes the advanced debugger's items)
            // 
            this.toolStrip1.Visible = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.Add(this.statusLabel);
            // 
            // treeMenu (sort modes of sortVariablesComparer)
            // 
            this.treeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                new System.Windows.Forms.ToolStripMenuItem("Sort default", null, this.sortToolStripMenuItem_Click) { Tag = 0 },
                new System.Windows.Forms.ToolStripMenuItem("Sort by name", null, this.sortToolStripMenuItem_Click) { Tag = 1 },
                new System.Windows.Forms.ToolStripMenuItem("Sort by address", null, this.sortToolStripMenuItem_Click) { Tag = 2 }});
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.treeMenu;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.Width = 200;
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Project (*.dcp;*.xcp)|*.dcp;*.xcp";
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "CPSim";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem windowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripStatusLabel statusLabel;
        public System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ContextMenuStrip treeMenu;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}

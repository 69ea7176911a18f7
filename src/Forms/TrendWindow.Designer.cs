namespace CPSim.Forms {

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    partial class TrendWindow {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrendWindow));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.centerPlotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerMousePointerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toCurrentValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.x2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerMouseDown = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.ContextMenuStrip = this.contextMenuStrip1;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(411, 403);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.centerPlotToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.toolStripMenuItem1,
            this.propertiesToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(147, 76);
            // 
            // centerPlotToolStripMenuItem
            // 
            this.centerPlotToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.centerMousePointerToolStripMenuItem,
            this.toCurrentValueToolStripMenuItem});
            this.centerPlotToolStripMenuItem.Name = "centerPlotToolStripMenuItem";
            this.centerPlotToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.centerPlotToolStripMenuItem.Text = "&Center plot at";
            // 
            // centerMousePointerToolStripMenuItem
            // 
            this.centerMousePointerToolStripMenuItem.Name = "centerMousePointerToolStripMenuItem";
            this.centerMousePointerToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.centerMousePointerToolStripMenuItem.Text = "Mouse pointer";
            this.centerMousePointerToolStripMenuItem.Click += new System.EventHandler(this.centerMousePointerToolStripMenuItem_Click);
            // 
            // toCurrentValueToolStripMenuItem
            // 
            this.toCurrentValueToolStripMenuItem.Name = "toCurrentValueToolStripMenuItem";
            this.toCurrentValueToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.toCurrentValueToolStripMenuItem.Text = "Last value";
            this.toCurrentValueToolStripMenuItem.Click += new System.EventHandler(this.centerPlotToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.x1ToolStripMenuItem,
            this.x2ToolStripMenuItem,
            this.restoreZoomToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";
            // 
            // x1ToolStripMenuItem
            // 
            this.x1ToolStripMenuItem.Name = "x1ToolStripMenuItem";
            this.x1ToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.x1ToolStripMenuItem.Tag = "1";
            this.x1ToolStripMenuItem.Text = "Zoom in";
            this.x1ToolStripMenuItem.Click += new System.EventHandler(this.x2ToolStripMenuItem_Click);
            // 
            // x2ToolStripMenuItem
            // 
            this.x2ToolStripMenuItem.Name = "x2ToolStripMenuItem";
            this.x2ToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.x2ToolStripMenuItem.Tag = "-1";
            this.x2ToolStripMenuItem.Text = "Zoom out";
            this.x2ToolStripMenuItem.Click += new System.EventHandler(this.x2ToolStripMenuItem_Click);
            // 
            // restoreZoomToolStripMenuItem
            // 
            this.restoreZoomToolStripMenuItem.Name = "restoreZoomToolStripMenuItem";
            this.restoreZoomToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.restoreZoomToolStripMenuItem.Text = "Restore";
            this.restoreZoomToolStripMenuItem.Click += new System.EventHandler(this.restoreZoomToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(143, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.propertiesToolStripMenuItem.Text = "&Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.pictureBox1_DoubleClick);
            // 
            // timerMouseDown
            // 
            this.timerMouseDown.Interval = 500;
            this.timerMouseDown.Tick += new System.EventHandler(this.timerMouseDown_Tick);
            // 
            // TrendWindow
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 403);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TrendWindow";
            this.ShowInTaskbar = false;
            this.Text = "Live trend";
            this.SizeChanged += new System.EventHandler(this.TrendWindow_SizeChanged);
            this.Shown += new System.EventHandler(this.TrendWindow_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TrendWindow_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem centerPlotToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem x1ToolStripMenuItem;
        private ToolStripMenuItem x2ToolStripMenuItem;
        private ToolStripMenuItem restoreZoomToolStripMenuItem;
        private ToolStripMenuItem toCurrentValueToolStripMenuItem;
        private ToolStripMenuItem centerMousePointerToolStripMenuItem;
        private System.Windows.Forms.Timer timerMouseDown;
    }
}

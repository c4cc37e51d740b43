namespace Eldano.Gui
{
	public partial class FrmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Eldano.Gui.FrmMain));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWelcome = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMusic = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFullScreen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuPause = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.lblInfo = new System.Windows.Forms.Label();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.pieceTimer = new System.Windows.Forms.Timer(this.components);
			this.pnlContainer = new System.Windows.Forms.Panel();
			this.boxBottom = new sysui.DrawingBox();
			this.boxTop = new sysui.DrawingBox();
			this.boxBottomPreview = new sysui.DrawingBox();
			this.boxTopPreview = new sysui.DrawingBox();
			this.menuStrip.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.pnlContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(150)))), ((int)(((byte)(210)))));
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.mnuPause,
            this.mnuHelp});
			resources.ApplyResources(this.menuStrip, "menuStrip");
			this.menuStrip.Name = "menuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWelcome,
            this.mnuMusic,
            this.mnuFullScreen,
            this.mnuExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
			// 
			// mnuWelcome
			// 
			this.mnuWelcome.Name = "mnuWelcome";
			resources.ApplyResources(this.mnuWelcome, "mnuWelcome");
			this.mnuWelcome.Click += new System.EventHandler(this.mnuWelcome_Click);
			// 
			// mnuMusic
			// 
			this.mnuMusic.Name = "mnuMusic";
			resources.ApplyResources(this.mnuMusic, "mnuMusic");
			this.mnuMusic.Click += new System.EventHandler(this.mnuMusic_Click);
			// 
			// mnuFullScreen
			// 
			this.mnuFullScreen.Name = "mnuFullScreen";
			resources.ApplyResources(this.mnuFullScreen, "mnuFullScreen");
			this.mnuFullScreen.Click += new System.EventHandler(this.mnuFullScreen_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			resources.ApplyResources(this.mnuExit, "mnuExit");
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// mnuPause
			// 
			this.mnuPause.Name = "mnuPause";
			resources.ApplyResources(this.mnuPause, "mnuPause");
			this.mnuPause.Click += new System.EventHandler(this.mnuPause_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAbout});
			this.mnuHelp.Name = "mnuHelp";
			resources.ApplyResources(this.mnuHelp, "mnuHelp");
			// 
			// mnuAbout
			// 
			this.mnuAbout.Name = "mnuAbout";
			resources.ApplyResources(this.mnuAbout, "mnuAbout");
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblInfo.Name = "lblInfo";
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.Transparent;
			this.pnlMain.Controls.Add(this.boxBottom);
			this.pnlMain.Controls.Add(this.boxTop);
			resources.ApplyResources(this.pnlMain, "pnlMain");
			this.pnlMain.Name = "pnlMain";
			// 
			// pieceTimer
			// 
			this.pieceTimer.Interval = 300;
			// 
			// pnlContainer
			// 
			resources.ApplyResources(this.pnlContainer, "pnlContainer");
			this.pnlContainer.BackColor = System.Drawing.Color.Transparent;
			this.pnlContainer.Controls.Add(this.pnlMain);
			this.pnlContainer.Controls.Add(this.boxBottomPreview);
			this.pnlContainer.Controls.Add(this.boxTopPreview);
			this.pnlContainer.Name = "pnlContainer";
			// 
			// boxBottom
			// 
			this.boxBottom.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.boxBottom, "boxBottom");
			this.boxBottom.Image = null;
			this.boxBottom.Name = "boxBottom";
			// 
			// boxTop
			// 
			this.boxTop.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.boxTop, "boxTop");
			this.boxTop.Image = null;
			this.boxTop.Name = "boxTop";
			// 
			// boxBottomPreview
			// 
			this.boxBottomPreview.BackColor = System.Drawing.Color.White;
			this.boxBottomPreview.Image = null;
			resources.ApplyResources(this.boxBottomPreview, "boxBottomPreview");
			this.boxBottomPreview.Name = "boxBottomPreview";
			// 
			// boxTopPreview
			// 
			this.boxTopPreview.BackColor = System.Drawing.Color.White;
			this.boxTopPreview.Image = null;
			resources.ApplyResources(this.boxTopPreview, "boxTopPreview");
			this.boxTopPreview.Name = "boxTopPreview";
			// 
			// FrmMain
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.pnlContainer);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.menuStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip;
			this.Name = "FrmMain";
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.pnlMain.ResumeLayout(false);
			this.pnlContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components = null;
		private bool gameConstructed = false;

		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuWelcome;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStripMenuItem mnuHelp;
		private System.Windows.Forms.ToolStripMenuItem mnuAbout;
		private sysui.DrawingBox boxTop;
		private sysui.DrawingBox boxBottom;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ToolStripMenuItem mnuPause;
		private sysui.DrawingBox boxTopPreview;
		private sysui.DrawingBox boxBottomPreview;
		private System.Windows.Forms.ToolStripMenuItem mnuMusic;
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.Timer pieceTimer;
		private System.Windows.Forms.ToolStripMenuItem mnuFullScreen;
		private System.Windows.Forms.Panel pnlContainer;

		private int WindowedLeft = 0;
		private int WindowedTop = 0;
	}
}

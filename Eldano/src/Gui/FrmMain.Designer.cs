using system=System;
using vsui=System.Windows.Forms;

namespace Eldano.Gui
{
	public partial class FrmMain : vsui.Form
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
			this.menuStrip = new vsui.MenuStrip();
			this.fileToolStripMenuItem = new vsui.ToolStripMenuItem();
			this.mnuWelcome = new vsui.ToolStripMenuItem();
			this.mnuMusic = new vsui.ToolStripMenuItem();
			this.mnuFullScreen = new vsui.ToolStripMenuItem();
			this.mnuExit = new vsui.ToolStripMenuItem();
			this.mnuPause = new vsui.ToolStripMenuItem();
			this.mnuHelp = new vsui.ToolStripMenuItem();
			this.mnuAbout = new vsui.ToolStripMenuItem();
			this.lblInfo = new vsui.Label();
			this.pnlMain = new vsui.Panel();
			this.pieceTimer = new vsui.Timer(this.components);
			this.pnlContainer = new vsui.Panel();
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
			this.menuStrip.Items.AddRange(new vsui.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.mnuPause,
            this.mnuHelp});
			resources.ApplyResources(this.menuStrip, "menuStrip");
			this.menuStrip.Name = "menuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new vsui.ToolStripItem[] {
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
			this.mnuHelp.DropDownItems.AddRange(new vsui.ToolStripItem[] {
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
			this.FormBorderStyle = vsui.FormBorderStyle.FixedSingle;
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

		private system.ComponentModel.IContainer components = null;
		private bool gameConstructed = false;

		private vsui.MenuStrip menuStrip;
		private vsui.ToolStripMenuItem fileToolStripMenuItem;
		private vsui.ToolStripMenuItem mnuWelcome;
		private vsui.ToolStripMenuItem mnuExit;
		private vsui.ToolStripMenuItem mnuHelp;
		private vsui.ToolStripMenuItem mnuAbout;
		private sysui.DrawingBox boxTop;
		private sysui.DrawingBox boxBottom;
		private vsui.Label lblInfo;
		private vsui.ToolStripMenuItem mnuPause;
		private sysui.DrawingBox boxTopPreview;
		private sysui.DrawingBox boxBottomPreview;
		private vsui.ToolStripMenuItem mnuMusic;
		private vsui.Panel pnlMain;
		private vsui.Timer pieceTimer;
		private vsui.ToolStripMenuItem mnuFullScreen;
		private vsui.Panel pnlContainer;

		private int WindowedLeft = 0;
		private int WindowedTop = 0;
	}
}

namespace Eldano.Gui {
    partial class FrmWelcome {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmWelcome));
            this.cmdPlayGame = new System.Windows.Forms.Button();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.lblEldano = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.cmdHighScoreList = new System.Windows.Forms.Button();
            this.cmdOptions = new System.Windows.Forms.Button();
            this.cmdExit = new System.Windows.Forms.Button();
            this.udSpeedUpRate = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();

            ((System.ComponentModel.ISupportInitialize)(this.udSpeedUpRate)).BeginInit();
            this.SuspendLayout();

            // cmdPlayGame
            resources.ApplyResources(this.cmdPlayGame, "cmdPlayGame");
            this.cmdPlayGame.Name = "cmdPlayGame";
            this.cmdPlayGame.UseVisualStyleBackColor = true;
            this.cmdPlayGame.Click += new System.EventHandler(this.cmdPlayGame_Click);

            // cmbLevel
            this.cmbLevel.DropDownHeight = 200;
            this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel.FormattingEnabled = true;
            resources.ApplyResources(this.cmbLevel, "cmbLevel");
            this.cmbLevel.Items.AddRange(new object[] {
            resources.GetString("cmbLevel.Items"),
            resources.GetString("cmbLevel.Items1"),
            resources.GetString("cmbLevel.Items2"),
            resources.GetString("cmbLevel.Items3"),
            resources.GetString("cmbLevel.Items4"),
            resources.GetString("cmbLevel.Items5"),
            resources.GetString("cmbLevel.Items6"),
            resources.GetString("cmbLevel.Items7"),
            resources.GetString("cmbLevel.Items8"),
            resources.GetString("cmbLevel.Items9"),
            resources.GetString("cmbLevel.Items10")});
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.SelectedIndexChanged += new System.EventHandler(this.cmbLevel_SelectedIndexChanged);

            // lblEldano
            resources.ApplyResources(this.lblEldano, "lblEldano");
            this.lblEldano.Name = "lblEldano";

            // lblCopyright
            resources.ApplyResources(this.lblCopyright, "lblCopyright");
            this.lblCopyright.Name = "lblCopyright";

            // cmdHighScoreList
            resources.ApplyResources(this.cmdHighScoreList, "cmdHighScoreList");
            this.cmdHighScoreList.Name = "cmdHighScoreList";
            this.cmdHighScoreList.UseVisualStyleBackColor = true;
            this.cmdHighScoreList.Click += new System.EventHandler(this.cmdHighScoreList_Click);

            // cmdOptions
            resources.ApplyResources(this.cmdOptions, "cmdOptions");
            this.cmdOptions.Name = "cmdOptions";
            this.cmdOptions.UseVisualStyleBackColor = true;
            this.cmdOptions.Click += new System.EventHandler(this.cmdOptions_Click);

            // cmdExit
            resources.ApplyResources(this.cmdExit, "cmdExit");
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);

            // udSpeedUpRate
            resources.ApplyResources(this.udSpeedUpRate, "udSpeedUpRate");
            this.udSpeedUpRate.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.udSpeedUpRate.Name = "udSpeedUpRate";
            this.udSpeedUpRate.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udSpeedUpRate.ValueChanged += new System.EventHandler(this.udSpeedUpRate_ValueChanged);

            // label1
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            // frmWelcome
            this.AcceptButton = this.cmdPlayGame;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.udSpeedUpRate);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdOptions);
            this.Controls.Add(this.cmdHighScoreList);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.lblEldano);
            this.Controls.Add(this.cmbLevel);
            this.Controls.Add(this.cmdPlayGame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWelcome";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmWelcome_Load);
            ((System.ComponentModel.ISupportInitialize)(this.udSpeedUpRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdPlayGame;
        private System.Windows.Forms.ComboBox cmbLevel;
        private System.Windows.Forms.Label lblEldano;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.Button cmdHighScoreList;
        private System.Windows.Forms.Button cmdOptions;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.NumericUpDown udSpeedUpRate;
        private System.Windows.Forms.Label label1;
    }
}

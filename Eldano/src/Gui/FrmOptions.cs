/*
 * An options dialog that keeps edits in temporary fields and writes them to
 * Settings.CurrentSettings only when OK is clicked. The Load handler copies the current settings
 * into those fields and the controls, and the change handlers update the fields as the user edits.
 * OK writes them back, saves the settings and rebuilds the main form; Cancel just closes. Loading
 * a configuration file, whether when the dialog opens or from the Load button, writes the path
 * straight into the settings and falls back to the default file when the chosen one fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Eldano.Core;

namespace Eldano.Gui
{
  public class FrmOptions : Form
  {
    private GroupBox grpConfigurationFile;
    private Label txtNumParts;
    private Label lblInfo;
    private Button cmdBrowse;
    private Label label1;
    private ComboBox cmbLibraryPath;
    private GroupBox grpHighscores;
    private Button cmdOpenHighScoreList;
    private Button cmdClearHighScoreList;
    private GroupBox grpGeneral;
    private Label lblSpeedupRate;
    private NumericUpDown numSpeedUpRate;
    private Button cmdOK;
    private CheckBox chkFullScreen;
    private GroupBox grpMusic;
    private Button cmdMusicRemove;
    private CheckBox chkPlayMusic;
    private ListBox lstPlayList;
    private Button cmdCancel;
    private Button cmdLoad;
    private Label lblPlayList;
    private Label lblBlockSize;
    private ComboBox cmbBlockSize;
    private OpenFileDialog browseDlg;
    private OpenFileDialog musicAddDlg;

    #region Temporary stored values
    /// <summary>
    /// Staged copies of the settings, filled in FrmOptions_Load, changed by the control handlers,
    /// and written back only in cmdOK_Click.
    /// </summary>
    private String tmpConfigurationFilePath;
    private bool tmpFullScreen;
    private bool tmpPlayMusic;
    private double tmpDefaultSpeedUpRate;
    private int tmpBlockSize;
    /// <summary>
    /// Replaced in FrmOptions_Load by a copy of the settings playlist, so Add and Remove leave the
    /// stored list alone until OK hands this list over.
    /// </summary>
    private List<String> tmpPlayList = new List<string>();
    #endregion

    /// <summary>
    /// The last configuration loaded, set in FrmOptions_Load and in LoadConfigurationFile; it is
    /// null after LoadConfigurationFile fails for both paths.
    /// </summary>
    private ConfigurationFile config;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent()
    {
        this.grpConfigurationFile = new System.Windows.Forms.GroupBox();
        this.cmdLoad = new System.Windows.Forms.Button();
        this.cmbLibraryPath = new System.Windows.Forms.ComboBox();
        this.txtNumParts = new System.Windows.Forms.Label();
        this.lblInfo = new System.Windows.Forms.Label();
        this.cmdBrowse = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.grpHighscores = new System.Windows.Forms.GroupBox();
        this.cmdOpenHighScoreList = new System.Windows.Forms.Button();
        this.cmdClearHighScoreList = new System.Windows.Forms.Button();
        this.grpGeneral = new System.Windows.Forms.GroupBox();
        this.cmbBlockSize = new System.Windows.Forms.ComboBox();
        this.lblBlockSize = new System.Windows.Forms.Label();
        this.chkFullScreen = new System.Windows.Forms.CheckBox();
        this.lblSpeedupRate = new System.Windows.Forms.Label();
        this.numSpeedUpRate = new System.Windows.Forms.NumericUpDown();
        this.cmdOK = new System.Windows.Forms.Button();
        this.grpMusic = new System.Windows.Forms.GroupBox();
        this.lblPlayList = new System.Windows.Forms.Label();
        this.chkPlayMusic = new System.Windows.Forms.CheckBox();
        this.lstPlayList = new System.Windows.Forms.ListBox();
        this.cmdMusicRemove = new System.Windows.Forms.Button();
        System.Windows.Forms.Button cmdMusicAdd = new System.Windows.Forms.Button();
        this.cmdCancel = new System.Windows.Forms.Button();
        this.browseDlg = new System.Windows.Forms.OpenFileDialog();
        this.musicAddDlg = new System.Windows.Forms.OpenFileDialog();
        this.grpConfigurationFile.SuspendLayout();
        this.grpHighscores.SuspendLayout();
        this.grpGeneral.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numSpeedUpRate)).BeginInit();
        this.grpMusic.SuspendLayout();
        this.SuspendLayout();
        // 
        // grpConfigurationFile
        // 
        this.grpConfigurationFile.Controls.Add(this.cmdLoad);
        this.grpConfigurationFile.Controls.Add(this.cmbLibraryPath);
        this.grpConfigurationFile.Controls.Add(this.txtNumParts);
        this.grpConfigurationFile.Controls.Add(this.lblInfo);
        this.grpConfigurationFile.Controls.Add(this.cmdBrowse);
        this.grpConfigurationFile.Controls.Add(this.label1);
        this.grpConfigurationFile.Location = new System.Drawing.Point(12, 12);
        this.grpConfigurationFile.Name = "grpConfigurationFile";
        this.grpConfigurationFile.Size = new System.Drawing.Size(443, 83);
        this.grpConfigurationFile.TabIndex = 2;
        this.grpConfigurationFile.TabStop = false;
        this.grpConfigurationFile.Text = "Configuration File";
        // 
        // cmdLoad
        // 
        this.cmdLoad.Location = new System.Drawing.Point(362, 51);
        this.cmdLoad.Name = "cmdLoad";
        this.cmdLoad.Size = new System.Drawing.Size(75, 23);
        this.cmdLoad.TabIndex = 5;
        this.cmdLoad.Text = "Load";
        this.cmdLoad.UseVisualStyleBackColor = true;
        this.cmdLoad.Click += new System.EventHandler(this.cmdLoad_Click);
        // 
        // cmbLibraryPath
        // 
        this.cmbLibraryPath.FormattingEnabled = true;
        this.cmbLibraryPath.Location = new System.Drawing.Point(100, 25);
        this.cmbLibraryPath.Name = "cmbLibraryPath";
        this.cmbLibraryPath.Size = new System.Drawing.Size(256, 21);
        this.cmbLibraryPath.TabIndex = 1;
        this.cmbLibraryPath.SelectedIndexChanged += new System.EventHandler(this.cmbLibraryPath_SelectedIndexChanged);
        // 
        // txtNumParts
        // 
        this.txtNumParts.AutoSize = true;
        this.txtNumParts.Location = new System.Drawing.Point(97, 56);
        this.txtNumParts.Name = "txtNumParts";
        this.txtNumParts.Size = new System.Drawing.Size(13, 13);
        this.txtNumParts.TabIndex = 4;
        this.txtNumParts.Text = "0";
        // 
        // lblInfo
        // 
        this.lblInfo.AutoSize = true;
        this.lblInfo.Location = new System.Drawing.Point(3, 56);
        this.lblInfo.Name = "lblInfo";
        this.lblInfo.Size = new System.Drawing.Size(85, 13);
        this.lblInfo.TabIndex = 3;
        this.lblInfo.Text = "Number of parts:";
        // 
        // cmdBrowse
        // 
        this.cmdBrowse.Location = new System.Drawing.Point(362, 23);
        this.cmdBrowse.Name = "cmdBrowse";
        this.cmdBrowse.Size = new System.Drawing.Size(75, 23);
        this.cmdBrowse.TabIndex = 2;
        this.cmdBrowse.Text = "Browse";
        this.cmdBrowse.UseVisualStyleBackColor = true;
        this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(3, 25);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(91, 13);
        this.label1.TabIndex = 0;
        this.label1.Text = "Configuration File:";
        // 
        // grpHighscores
        // 
        this.grpHighscores.Controls.Add(this.cmdOpenHighScoreList);
        this.grpHighscores.Controls.Add(this.cmdClearHighScoreList);
        this.grpHighscores.Location = new System.Drawing.Point(12, 201);
        this.grpHighscores.Name = "grpHighscores";
        this.grpHighscores.Size = new System.Drawing.Size(186, 51);
        this.grpHighscores.TabIndex = 5;
        this.grpHighscores.TabStop = false;
        this.grpHighscores.Text = "High Scores";
        // 
        // cmdOpenHighScoreList
        // 
        this.cmdOpenHighScoreList.Location = new System.Drawing.Point(6, 19);
        this.cmdOpenHighScoreList.Name = "cmdOpenHighScoreList";
        this.cmdOpenHighScoreList.Size = new System.Drawing.Size(75, 23);
        this.cmdOpenHighScoreList.TabIndex = 0;
        this.cmdOpenHighScoreList.Text = "Open List";
        this.cmdOpenHighScoreList.UseVisualStyleBackColor = true;
        this.cmdOpenHighScoreList.Click += new System.EventHandler(this.cmdOpenHighScoreList_Click);
        // 
        // cmdClearHighScoreList
        // 
        this.cmdClearHighScoreList.Location = new System.Drawing.Point(87, 19);
        this.cmdClearHighScoreList.Name = "cmdClearHighScoreList";
        this.cmdClearHighScoreList.Size = new System.Drawing.Size(75, 23);
        this.cmdClearHighScoreList.TabIndex = 1;
        this.cmdClearHighScoreList.Text = "Clear List";
        this.cmdClearHighScoreList.UseVisualStyleBackColor = true;
        this.cmdClearHighScoreList.Click += new System.EventHandler(this.cmdClearHighScoreList_Click);
        // 
        // grpGeneral
        // 
        this.grpGeneral.Controls.Add(this.cmbBlockSize);
        this.grpGeneral.Controls.Add(this.lblBlockSize);
        this.grpGeneral.Controls.Add(this.chkFullScreen);
        this.grpGeneral.Controls.Add(this.lblSpeedupRate);
        this.grpGeneral.Controls.Add(this.numSpeedUpRate);
        this.grpGeneral.Location = new System.Drawing.Point(12, 101);
        this.grpGeneral.Name = "grpGeneral";
        this.grpGeneral.Size = new System.Drawing.Size(186, 94);
        this.grpGeneral.TabIndex = 3;
        this.grpGeneral.TabStop = false;
        this.grpGeneral.Text = "General";
        // 
        // cmbBlockSize
        // 
        this.cmbBlockSize.FormattingEnabled = true;
        this.cmbBlockSize.Items.AddRange(new object[] {
            "15",
            "20",
            "25"});
        this.cmbBlockSize.Location = new System.Drawing.Point(122, 44);
        this.cmbBlockSize.Name = "cmbBlockSize";
        this.cmbBlockSize.Size = new System.Drawing.Size(58, 21);
        this.cmbBlockSize.TabIndex = 4;
        // 
        // lblBlockSize
        // 
        this.lblBlockSize.AutoSize = true;
        this.lblBlockSize.Location = new System.Drawing.Point(3, 47);
        this.lblBlockSize.Name = "lblBlockSize";
        this.lblBlockSize.Size = new System.Drawing.Size(95, 13);
        this.lblBlockSize.TabIndex = 3;
        this.lblBlockSize.Text = "Block Size (pixels):";
        this.lblBlockSize.UseMnemonic = false;
        // 
        // chkFullScreen
        // 
        this.chkFullScreen.AutoSize = true;
        this.chkFullScreen.Location = new System.Drawing.Point(6, 71);
        this.chkFullScreen.Name = "chkFullScreen";
        this.chkFullScreen.Size = new System.Drawing.Size(79, 17);
        this.chkFullScreen.TabIndex = 0;
        this.chkFullScreen.Text = "Full Screen";
        this.chkFullScreen.UseVisualStyleBackColor = true;
        this.chkFullScreen.CheckedChanged += new System.EventHandler(this.chkFullScreen_CheckedChanged);
        // 
        // lblSpeedupRate
        // 
        this.lblSpeedupRate.AutoSize = true;
        this.lblSpeedupRate.Location = new System.Drawing.Point(3, 20);
        this.lblSpeedupRate.Name = "lblSpeedupRate";
        this.lblSpeedupRate.Size = new System.Drawing.Size(116, 13);
        this.lblSpeedupRate.TabIndex = 1;
        this.lblSpeedupRate.Text = "Default Speedup Rate:";
        // 
        // numSpeedUpRate
        // 
        this.numSpeedUpRate.Location = new System.Drawing.Point(122, 18);
        this.numSpeedUpRate.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
        this.numSpeedUpRate.Name = "numSpeedUpRate";
        this.numSpeedUpRate.Size = new System.Drawing.Size(58, 20);
        this.numSpeedUpRate.TabIndex = 2;
        this.numSpeedUpRate.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
        this.numSpeedUpRate.ValueChanged += new System.EventHandler(this.numSpeedUpRate_ValueChanged);
        // 
        // cmdOK
        // 
        this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.cmdOK.Location = new System.Drawing.Point(380, 258);
        this.cmdOK.Name = "cmdOK";
        this.cmdOK.Size = new System.Drawing.Size(75, 23);
        this.cmdOK.TabIndex = 0;
        this.cmdOK.Text = "OK";
        this.cmdOK.UseVisualStyleBackColor = true;
        this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
        // 
        // grpMusic
        // 
        this.grpMusic.Controls.Add(this.lblPlayList);
        this.grpMusic.Controls.Add(this.chkPlayMusic);
        this.grpMusic.Controls.Add(this.lstPlayList);
        this.grpMusic.Controls.Add(this.cmdMusicRemove);
        this.grpMusic.Controls.Add(cmdMusicAdd);
        this.grpMusic.Location = new System.Drawing.Point(204, 101);
        this.grpMusic.Name = "grpMusic";
        this.grpMusic.Size = new System.Drawing.Size(251, 151);
        this.grpMusic.TabIndex = 4;
        this.grpMusic.TabStop = false;
        this.grpMusic.Text = "Music";
        // 
        // lblPlayList
        // 
        this.lblPlayList.AutoSize = true;
        this.lblPlayList.Location = new System.Drawing.Point(3, 39);
        this.lblPlayList.Name = "lblPlayList";
        this.lblPlayList.Size = new System.Drawing.Size(42, 13);
        this.lblPlayList.TabIndex = 1;
        this.lblPlayList.Text = "Playlist:";
        // 
        // chkPlayMusic
        // 
        this.chkPlayMusic.AutoSize = true;
        this.chkPlayMusic.Checked = true;
        this.chkPlayMusic.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkPlayMusic.Location = new System.Drawing.Point(6, 19);
        this.chkPlayMusic.Name = "chkPlayMusic";
        this.chkPlayMusic.Size = new System.Drawing.Size(135, 17);
        this.chkPlayMusic.TabIndex = 0;
        this.chkPlayMusic.Text = "Play Music from Playlist";
        this.chkPlayMusic.UseVisualStyleBackColor = true;
        this.chkPlayMusic.CheckedChanged += new System.EventHandler(this.chkPlayMusic_CheckedChanged);
        // 
        // lstPlayList
        // 
        this.lstPlayList.FormattingEnabled = true;
        this.lstPlayList.HorizontalScrollbar = true;
        this.lstPlayList.Location = new System.Drawing.Point(5, 60);
        this.lstPlayList.Name = "lstPlayList";
        this.lstPlayList.Size = new System.Drawing.Size(159, 82);
        this.lstPlayList.TabIndex = 2;
        // 
        // cmdMusicRemove
        // 
        this.cmdMusicRemove.Location = new System.Drawing.Point(170, 89);
        this.cmdMusicRemove.Name = "cmdMusicRemove";
        this.cmdMusicRemove.Size = new System.Drawing.Size(75, 23);
        this.cmdMusicRemove.TabIndex = 4;
        this.cmdMusicRemove.Text = "Remove";
        this.cmdMusicRemove.UseVisualStyleBackColor = true;
        this.cmdMusicRemove.Click += new System.EventHandler(this.cmdMusicRemove_Click);
        // 
        // cmdMusicAdd
        // 
        cmdMusicAdd.Location = new System.Drawing.Point(170, 60);
        cmdMusicAdd.Name = "cmdMusicAdd";
        cmdMusicAdd.Size = new System.Drawing.Size(75, 23);
        cmdMusicAdd.TabIndex = 3;
        cmdMusicAdd.Text = "Add";
        cmdMusicAdd.UseVisualStyleBackColor = true;
        cmdMusicAdd.Click += new System.EventHandler(this.cmdMusicAdd_Click);
        // 
        // cmdCancel
        // 
        this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cmdCancel.Location = new System.Drawing.Point(299, 258);
        this.cmdCancel.Name = "cmdCancel";
        this.cmdCancel.Size = new System.Drawing.Size(75, 23);
        this.cmdCancel.TabIndex = 1;
        this.cmdCancel.Text = "Cancel";
        this.cmdCancel.UseVisualStyleBackColor = true;
        this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
        // 
        // browseDlg
        // 
        this.browseDlg.Filter = "Configuration files (.txt)|*.txt|All files|*.*";
        this.browseDlg.Title = "Open a configuration file";
        // 
        // musicAddDlg
        // 
        this.musicAddDlg.Filter = "Music files (.mp3, .wma)|*.mp3;*.wma|All files|*.*";
        this.musicAddDlg.Title = "Select a music file";
        // 
        // FrmOptions
        // 
        this.AcceptButton = this.cmdOK;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cmdCancel;
        this.ClientSize = new System.Drawing.Size(467, 289);
        this.Controls.Add(this.cmdCancel);
        this.Controls.Add(this.grpMusic);
        this.Controls.Add(this.cmdOK);
        this.Controls.Add(this.grpGeneral);
        this.Controls.Add(this.grpHighscores);
        this.Controls.Add(this.grpConfigurationFile);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmOptions";
        this.ShowInTaskbar = false;
        this.Text = "Options";
        this.Load += new System.EventHandler(this.FrmOptions_Load);
        this.grpConfigurationFile.ResumeLayout(false);
        this.grpConfigurationFile.PerformLayout();
        this.grpHighscores.ResumeLayout(false);
        this.grpGeneral.ResumeLayout(false);
        this.grpGeneral.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numSpeedUpRate)).EndInit();
        this.grpMusic.ResumeLayout(false);
        this.grpMusic.PerformLayout();
        this.ResumeLayout(false);

    }

    public FrmOptions()
    {
      InitializeComponent();

      // The block size has no change handler, so tmpBlockSize only changes when this validation
      // runs, which happens when focus leaves the combo box.
      cmbBlockSize.Validating += new System.ComponentModel.CancelEventHandler(cmbBlockSize_Validating);

      // The dialog box starts in the configuration files folder. If it's not there, then in application map.
      browseDlg.InitialDirectory = Application.StartupPath;

      String folder = Application.StartupPath;
      String subfolder;
      
      // Each dialog starts in a named subfolder of the startup folder when that subfolder exists,
      // and otherwise in the startup folder itself.
      if (Directory.Exists(folder+"\\Configuration")) subfolder = @"\Configuration"; else subfolder = "";
      browseDlg.InitialDirectory = folder + subfolder;

      if (Directory.Exists(folder + "\\Music")) subfolder = @"\Music"; else subfolder = "";
      musicAddDlg.InitialDirectory = folder + subfolder;
    }

    private void FrmOptions_Load(object sender, EventArgs e)
    {
      int Index;

      Settings set = Settings.CurrentSettings;

      // Temp values
      tmpDefaultSpeedUpRate = set.DefaultSpeedUpRate;
      tmpBlockSize = set.BlockSize;
      tmpFullScreen = set.Fullscreen;
      // A copy, so that playlist edits that are later cancelled never reach the settings list.
      tmpPlayList = new List<string>(set.PlayList);
      tmpPlayMusic = set.PlayMusic;

      try
      {
          // If this throws, the default path is written into the settings and tried instead. If
          // that also fails, the path becomes null and the combo box is cleared below.
          config = ConfigurationFile.LoadConfigurationFile(set.ConfigurationFilePath);
          txtNumParts.Text = config.PieceTemplatesCount.ToString();
        
      }
      catch
      {
          try{
            //This loads the original eldano configuration file when the configuration file in options is not loadable.
            //No options are overwritten.
            set.ConfigurationFilePath = Settings.DefaultConfigurationFilePath;
            config = ConfigurationFile.LoadConfigurationFile(Settings.DefaultConfigurationFilePath);
            txtNumParts.Text = config.PieceTemplatesCount.ToString();
          }
          catch
          {
            txtNumParts.Text = "Unknown: configuration file could not be loaded";
            set.ConfigurationFilePath = null;
          }
      }

      // Read after the fallback, so the combo box shows the path that actually loaded.
      tmpConfigurationFilePath = set.ConfigurationFilePath;
      // Load ComboBox
      if (tmpConfigurationFilePath == null) cmbLibraryPath.Text = "";
      else
      {
        // FindStringExact returns -1 when the text is absent; the path is then added. Selecting it
        // fires SelectedIndexChanged, which sets tmpConfigurationFilePath again.
        if ((Index = cmbLibraryPath.FindStringExact(tmpConfigurationFilePath)) == -1)
        {
          Index = cmbLibraryPath.Items.Add(Settings.CurrentSettings.ConfigurationFilePath);
        }
        cmbLibraryPath.SelectedIndex = Index;
      }

      // A stored size outside the designer items 15, 20 and 25 is appended; for example, 18
      // becomes a fourth item and is selected.
      if ((Index = cmbBlockSize.FindStringExact(tmpBlockSize.ToString())) == -1)
      {
        Index = cmbBlockSize.Items.Add(tmpBlockSize.ToString());
      }
      cmbBlockSize.SelectedIndex = Index;

      // A stored rate outside the control's range of 0 to 100000 makes this assignment throw.
      numSpeedUpRate.Value = (decimal)tmpDefaultSpeedUpRate;
      chkFullScreen.Checked = tmpFullScreen;
      chkPlayMusic.Checked = tmpPlayMusic;
      // Load Playlist
      lstPlayList.Items.Clear();
      // Duplicate names are shown once but stay in tmpPlayList. For example, [a, b, a] shows a and
      // b, and removing a later drops only the first a from the list.
      foreach (string filename in tmpPlayList)
      {
        if (lstPlayList.FindStringExact(filename) == -1)
        {
          lstPlayList.Items.Add(filename);
        }
      }

    }

    private void cmdOK_Click(object sender, EventArgs e)
    {

      Settings.CurrentSettings.ConfigurationFilePath = tmpConfigurationFilePath;
      Settings.CurrentSettings.Fullscreen = tmpFullScreen;
      Settings.CurrentSettings.PlayMusic = tmpPlayMusic;
      Settings.CurrentSettings.DefaultSpeedUpRate = tmpDefaultSpeedUpRate;
      Settings.CurrentSettings.BlockSize = tmpBlockSize;
      Settings.CurrentSettings.PlayList = tmpPlayList;

      Settings.CurrentSettings.SaveSettings();
      // Shading is 40% of the block size, truncated: 25 gives 10, 20 gives 8, and 15 gives 6.
      Settings.CurrentSettings.ShadingSize = (int)((0.4) * tmpBlockSize);
      Program.frmMain.InitializeFormForGame(true);
      this.Close();
    }

    /// <summary>
    /// The staged values are dropped, but a path already written to the settings by a load stays
    /// there.
    /// </summary>
    private void cmdCancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void cmdOpenHighScoreList_Click(object sender, EventArgs e)
    {
      Program.frmHighScores.ShowScoreList(this, -1);
    }

    private void cmdClearHighScoreList_Click(object sender, EventArgs e)
    {
      // The list is cleared only after the user confirms with Yes.
      if (MessageBox.Show("Are you sure you want to delete the highscores?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      Settings.CurrentSettings.HighScoreList.ClearList(Settings.CurrentSettings.HighScoreDef, false);
    }

    private void cmdBrowse_Click(object sender, EventArgs e)
    {
      int Index;
      if (browseDlg.ShowDialog() == DialogResult.OK)
      {
        // Only adds and selects the path; the selection sets tmpConfigurationFilePath, and nothing
        // is loaded until Load is clicked.
        if ((Index = cmbLibraryPath.FindStringExact(browseDlg.FileName)) == -1)
        {
          Index = cmbLibraryPath.Items.Add(browseDlg.FileName);
        }
        cmbLibraryPath.SelectedIndex = Index;
      }
    }

    private void cmdLoad_Click(object sender, EventArgs e)
    {
      Settings.CurrentSettings.ConfigurationFilePath = tmpConfigurationFilePath;    //Save the path in case the loading is cancelled
      // LoadConfigurationFile reads the path from the settings, so the assignment above must come
      // first. If it falls back to the default file, the settings path changes while
      // tmpConfigurationFilePath keeps the chosen path, which OK writes back.
      config = LoadConfigurationFile(tmpBlockSize, false);
      if (config != null) txtNumParts.Text = config.PieceTemplatesCount.ToString();
      else txtNumParts.Text = "Unknown: configuration file could not be loaded";
    }

    private void cmbLibraryPath_SelectedIndexChanged(object sender, EventArgs e)
    {
      tmpConfigurationFilePath = cmbLibraryPath.SelectedItem.ToString();
    }

    private void chkFullScreen_CheckedChanged(object sender, EventArgs e)
    {
      if (chkFullScreen.Checked) tmpFullScreen = true;
      else tmpFullScreen = false;
    }

    private void chkPlayMusic_CheckedChanged(object sender, EventArgs e)
    {
      if (chkPlayMusic.Checked) tmpPlayMusic = true;
      else tmpPlayMusic = false;
    }

    private void cmbBlockSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
    {
      // On a parse failure TryParse sets tmpBlockSize to 0, and e.Cancel keeps focus in the combo
      // box until a valid number is entered.
      if (!int.TryParse(cmbBlockSize.Text, out tmpBlockSize))
      {
        MessageBox.Show("Block size is incorrect. Please fill in a number.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        e.Cancel =true;
      }
      else if (tmpBlockSize < Settings.MinimalBlockSize || tmpBlockSize > Settings.MaximalBlockSize)
      {
        MessageBox.Show(String.Format("Block size is incorrect. Block size may not be less than {0} and not be bigger than {1}.", Settings.MinimalBlockSize, Settings.MaximalBlockSize), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        e.Cancel = true;
      }
    }

    private void numSpeedUpRate_ValueChanged(object sender, EventArgs e)
    {
      // The control shows no decimal places, so the staged rate is a whole number.
      tmpDefaultSpeedUpRate = decimal.ToDouble(numSpeedUpRate.Value);
    }

    private void cmdMusicAdd_Click(object sender, EventArgs e)
    {
      if (musicAddDlg.ShowDialog() == DialogResult.OK)
      {
        // The exact-match check keeps each file path in the list only once.
        if (lstPlayList.FindStringExact(musicAddDlg.FileName) == -1)
        {
          lstPlayList.Items.Add(musicAddDlg.FileName);
          tmpPlayList.Add(musicAddDlg.FileName);
        }
      }
    }

    private void cmdMusicRemove_Click(object sender, EventArgs e)
    {
      if (lstPlayList.SelectedIndex != -1)
      {
        // List.Remove drops only the first matching entry.
        tmpPlayList.Remove(lstPlayList.SelectedItem.ToString());
        lstPlayList.Items.Remove(lstPlayList.SelectedItem);
      }
    }


    // Load a configuration file and catches errors

    public ConfigurationFile LoadConfigurationFile(int blockSize, bool extendedMessage)
    {
      // Tries the path in the settings and then the default path, and checks each at the smallest
      // block size with LayoutForm. It also stores the result in the config field and returns null
      // when neither file loads and fits. extendedMessage adds a hint to the error text and
      // suppresses the success dialog.
      String defaultMessage = "";
      bool exception;
      if (extendedMessage) defaultMessage = "\r\nPlease select a valid configuration file in the options menu. For now, the default configuration file will be loaded.";

      // Set both by a thrown load error and by a field that does not fit, so either one triggers
      // the fallback below.
      exception = false;
      bool FullScreenProblem = false;
      try
      {
        config = ConfigurationFile.LoadConfigurationFile(Settings.CurrentSettings.ConfigurationFilePath);
        // The smallest allowed block size. A false result means the field does not fit the
        // screen even at that size, and it is handled like a load failure so the default file is
        // tried.
        if (!Program.frmMain.LayoutForm(config, Settings.MinimalBlockSize, true))
        {
            FullScreenProblem = true;
            config = null;
            exception = true;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show("The configuration file does not exist, or is invalid!\r\n" + ex.Message + defaultMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        exception = true;
        config = null;
      }

      if (exception)
      {
        try
        {
          // Written before loading, so the settings point at the default path even if this load
          // then fails.
          Settings.CurrentSettings.ConfigurationFilePath = Settings.DefaultConfigurationFilePath;
          // When the selected configuration file doesn't load, we try to load the original configuration file.
          config = ConfigurationFile.LoadConfigurationFile(Settings.DefaultConfigurationFilePath);
          // A default file that loads but does not fit gives no error message of its own, only the
          // screen-size message below.
          if (!Program.frmMain.LayoutForm(config, Settings.MinimalBlockSize, true))
          {
             FullScreenProblem = true;
             config = null;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show("The default configuration file does not exist, or is invalid!\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          config = null;
        }
      }

      // Shown once, even when both files failed to fit.
      if (FullScreenProblem)
      {
        MessageBox.Show("The game window doesn’t fit your screen at the smallest block size!\nUse another configuration file with a smaller playing field.\n", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      }

      // Whatever path the settings now hold becomes the fallback for later loads; for example, a
      // chosen file that loads becomes the new default.
      Settings.DefaultConfigurationFilePath = Settings.CurrentSettings.ConfigurationFilePath;   // The current path is now the default one

      // Reached with config non-null only when the first file loaded and fit. For example, a 20 by
      // 10 field shows "20 x 10" before the previews are drawn.
      if (!exception && !extendedMessage && !FullScreenProblem)
      {
        MessageBox.Show("Playingfield dimensions: " + config.PlayingFieldHeight.ToString() + " x " + config.PlayingFieldWidth.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        Program.frmConfigFile.DrawPreviews(config, this);
      }

      return config;
    }
  }
}

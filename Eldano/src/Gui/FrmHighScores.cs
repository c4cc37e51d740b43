/*
 * Fills a three-column list from the shared high score list and shows it modally. AddNewScore
 * first asks for a name in a prompt built on the fly, then inserts the score, then passes the
 * returned position to ShowScoreList so that row is marked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Eldano.Core;

namespace Eldano.Gui
{
  /// <summary>
  /// High score window: the list of Settings.CurrentSettings, shown modally with one entry marked.
  /// </summary>
  public class FrmHighScores : Form
  {
    private ListView lstScores;
    private ColumnHeader colRank;
    private ColumnHeader colName;
    private ColumnHeader colPoints;
    private Button cmdClose;

    private void InitializeComponent()
    {
        this.lstScores = new System.Windows.Forms.ListView();
        this.colRank = new System.Windows.Forms.ColumnHeader();
        this.colName = new System.Windows.Forms.ColumnHeader();
        this.colPoints = new System.Windows.Forms.ColumnHeader();
        this.cmdClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lstScores
        // 
        this.lstScores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRank,
            this.colName,
            this.colPoints});
        this.lstScores.FullRowSelect = true;
        this.lstScores.HideSelection = false;
        this.lstScores.Location = new System.Drawing.Point(12, 12);
        this.lstScores.MultiSelect = false;
        this.lstScores.Name = "lstScores";
        this.lstScores.Size = new System.Drawing.Size(260, 210);
        this.lstScores.TabIndex = 1;
        this.lstScores.View = System.Windows.Forms.View.Details;
        // 
        // colRank
        // 
        this.colRank.Text = "Rank";
        this.colRank.Width = 45;
        // 
        // colName
        // 
        this.colName.Text = "Name";
        this.colName.Width = 130;
        // 
        // colPoints
        // 
        this.colPoints.Text = "Points";
        this.colPoints.Width = 65;
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.cmdClose.Location = new System.Drawing.Point(197, 228);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(75, 23);
        this.cmdClose.TabIndex = 0;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        // 
        // FrmHighScores
        // 
        this.AcceptButton = this.cmdClose;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(284, 262);
        this.Controls.Add(this.cmdClose);
        this.Controls.Add(this.lstScores);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmHighScores";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "High Scores";
        this.ResumeLayout(false);

    }

    public FrmHighScores()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Shows the high score list modally, with the entry at index selected and in bold; -1 marks
    /// none.
    /// </summary>
    public void ShowScoreList(IWin32Window owner, int index)
    {
      HighScores list = Settings.CurrentSettings.HighScoreList;
      // Items are rebuilt on every call, so showing the window again does not duplicate rows.
      lstScores.Items.Clear();
      for (int i = 0; i < list.Count; i++)
      {
        // The rank column counts from one, while index and the list count from zero.
        ListViewItem item = lstScores.Items.Add((i + 1).ToString());
        item.SubItems.Add(list[i].Name);
        item.SubItems.Add(list[i].FinalScore.ToString());
      }
      if (index >= 0)
      {
        // The index must be below the number of entries, or the item lookup throws.
        lstScores.Items[index].Selected = true;
        lstScores.Items[index].Font = new Font(lstScores.Font, FontStyle.Bold);
      }
      this.ShowDialog(owner);
    }

    /// <summary>
    /// Asks the player's name, puts the score into the list and shows the list with the new rank
    /// marked.
    /// </summary>
    public void AddNewScore(int score, IWin32Window owner)
    {
      string name = AskName(owner);
      // InsertScore returns the new entry's position. The tests show it returns -1 when the score
      // does not make the list, which leaves no row marked.
      int index = Settings.CurrentSettings.HighScoreList.InsertScore(new Score(score, name));
      ShowScoreList(owner, index);
    }

    private string AskName(IWin32Window owner)
    {
      using (Form prompt = new Form())
      {
        Label lblName = new Label();
        TextBox txtName = new TextBox();
        Button cmdOK = new Button();

        lblName.Location = new Point(12, 9);
        lblName.Size = new Size(200, 20);
        lblName.Text = "You have a new high score! Your name:";
        txtName.Location = new Point(12, 32);
        txtName.Size = new Size(200, 20);
        cmdOK.DialogResult = DialogResult.OK;
        cmdOK.Location = new Point(137, 60);
        cmdOK.Size = new Size(75, 23);
        cmdOK.Text = "OK";

        prompt.AcceptButton = cmdOK;
        prompt.ClientSize = new Size(224, 95);
        prompt.Controls.Add(txtName);
        prompt.Controls.Add(cmdOK);
        prompt.Controls.Add(lblName);
        prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
        prompt.MaximizeBox = false;
        prompt.MinimizeBox = false;
        prompt.ShowInTaskbar = false;
        prompt.StartPosition = FormStartPosition.CenterParent;
        prompt.Text = "New High Score";
        // The dialog's result is ignored, so whatever is in the text box is returned however the
        // prompt is closed.
        prompt.ShowDialog(owner);
        return txtName.Text;
      }
    }
  }
}

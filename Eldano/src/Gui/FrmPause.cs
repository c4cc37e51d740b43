using System;
using System.Drawing;
using System.Windows.Forms;

namespace Eldano.Gui
{
  /// <summary>
  /// Pause window. It is shown modally over the main window, and the game resumes when it closes.
  /// </summary>
  public class FrmPause : Form
  {
    private Label lblPaused;
    private Button cmdResume;

    private void InitializeComponent()
    {
        this.lblPaused = new System.Windows.Forms.Label();
        this.cmdResume = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // lblPaused
        // 
        this.lblPaused.Location = new System.Drawing.Point(12, 9);
        this.lblPaused.Name = "lblPaused";
        this.lblPaused.Size = new System.Drawing.Size(160, 23);
        this.lblPaused.TabIndex = 1;
        this.lblPaused.Text = "The game is paused.";
        this.lblPaused.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // cmdResume
        // 
        this.cmdResume.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.cmdResume.Location = new System.Drawing.Point(55, 40);
        this.cmdResume.Name = "cmdResume";
        this.cmdResume.Size = new System.Drawing.Size(75, 23);
        this.cmdResume.TabIndex = 0;
        this.cmdResume.Text = "Resume";
        this.cmdResume.UseVisualStyleBackColor = true;
        // 
        // FrmPause
        // 
        this.AcceptButton = this.cmdResume;
        this.CancelButton = this.cmdResume;
        this.ClientSize = new System.Drawing.Size(184, 75);
        this.Controls.Add(this.cmdResume);
        this.Controls.Add(this.lblPaused);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmPause";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Paused";
        this.ResumeLayout(false);

    }

    public FrmPause()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Shows this window modally over the main window and resumes the game when it closes. The
    /// caller has already stopped the game.
    /// </summary>
    public void Pause(FrmMain owner)
    {
      this.ShowDialog(owner);
      owner.ResumeGame();
    }
  }
}

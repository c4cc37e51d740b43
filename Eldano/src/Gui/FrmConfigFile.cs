/*
 * Builds one preview image of all of a configuration file's piece templates and shows it in a
 * fixed dialog whose Close button both accepts and cancels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Eldano.Core;

namespace Eldano.Gui
{
  /// <summary>
  /// Shows every piece template of a configuration file, in a row one block apart.
  /// </summary>
  public class FrmConfigFile : Form
  {
    private sysui.DrawingBox boxPreviews;
    private Button cmdClose;

    private void InitializeComponent()
    {
        this.boxPreviews = new sysui.DrawingBox();
        this.cmdClose = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // boxPreviews
        // 
        this.boxPreviews.BackColor = System.Drawing.Color.White;
        this.boxPreviews.Image = null;
        this.boxPreviews.Location = new System.Drawing.Point(12, 12);
        this.boxPreviews.Name = "boxPreviews";
        this.boxPreviews.Size = new System.Drawing.Size(460, 200);
        this.boxPreviews.TabIndex = 1;
        // 
        // cmdClose
        // 
        this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.cmdClose.Location = new System.Drawing.Point(397, 218);
        this.cmdClose.Name = "cmdClose";
        this.cmdClose.Size = new System.Drawing.Size(75, 23);
        this.cmdClose.TabIndex = 0;
        this.cmdClose.Text = "Close";
        this.cmdClose.UseVisualStyleBackColor = true;
        // 
        // FrmConfigFile
        // 
        this.AcceptButton = this.cmdClose;
        this.CancelButton = this.cmdClose;
        this.ClientSize = new System.Drawing.Size(484, 252);
        this.Controls.Add(this.cmdClose);
        this.Controls.Add(this.boxPreviews);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FrmConfigFile";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Piece Templates";
        this.ResumeLayout(false);

    }

    public FrmConfigFile()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Paints every piece template of the file with the current block and shading sizes and shows
    /// them modally.
    /// </summary>
    public void DrawPreviews(ConfigurationFile config, IWin32Window owner)
    {
      int blockSize = Settings.CurrentSettings.BlockSize;
      int width = blockSize, height = 0;
      for (int i = 0; i < config.PieceTemplatesCount; i++)
      {
        // Each template takes its own width plus one empty block, and the starting value is the
        // left margin. With blockSize 10 and widths 3 and 2, the image is 10 + 40 + 30 = 80 pixels
        // wide.
        width += (config.GetPieceTemplate(i).Width + 1) * blockSize;
        height = Math.Max(height, config.GetPieceTemplate(i).Height * blockSize);
      }

      Bitmap image = new Bitmap(width, height + 2 * blockSize);
      Graphics g = Graphics.FromImage(image);
      g.Clear(Color.White);
      // Templates paint from their own block origin, so after each one the origin shifts right
      // past its width and the gap.
      g.TranslateTransform(blockSize, blockSize);
      for (int i = 0; i < config.PieceTemplatesCount; i++)
      {
        PieceTemplate template = config.GetPieceTemplate(i);
        template.SetPaintingSizes(blockSize, Settings.CurrentSettings.ShadingSize);
        template.Paint(g);
        g.TranslateTransform((template.Width + 1) * blockSize, 0);
      }
      g.Dispose();

      boxPreviews.Image = image;
      boxPreviews.Publish();
      this.ShowDialog(owner);
    }
  }
}

/*
 * Shows a Bitmap in a picture box inside a scrolling, bordered panel; setting Image alone changes
 * nothing on screen until Publish sizes the picture box to the bitmap and makes it visible.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace sysui
{
    public partial class DrawingBox : UserControl
    {
        

        public DrawingBox()
        {
            InitializeComponent();
        }

        public Bitmap Image
        {
            get { return this.img; }
            set {this.img=value;}
        }

        public int GetMargin()
        {
            // Half the difference between outer and client width, so 437 and 433 give 2.
            return (this.backPanel.Width - this.backPanel.ClientRectangle.Width) / 2;
        }

        public void Publish()
        {
            if (img == null) throw new Exception("Image is null");
            pictureBox.SuspendLayout();
            pictureBox.Width = img.Width;
            pictureBox.Height = img.Height;
            pictureBox.Image = img;
            pictureBox.ResumeLayout();
            pictureBox.Visible = true;
        }

        public void RefreshImage()
        {
            pictureBox.Refresh();
        }

        public bool ScrollBars { set { backPanel.AutoScroll = value; } }



        private void pictureBox_Click(object sender, EventArgs e)
        {
            // Clicks on the image are raised as clicks on this control.
            this.OnClick(e);
        }
    }
}

/*
 * Lets the player pick a level and a speed-up rate, then hands both, with a configuration file
 * loaded through the options form, to the main form to start a game. The level and rate fields are
 * kept current by the change handlers, so the Play handler reads them instead of the controls. The
 * loadNewGame flag tells the closing handler whether a close is a game start or an already
 * confirmed exit, which pass without asking, or a user close, which asks first.
 */
using System;
using System.Windows.Forms;

using Eldano.Core;

namespace Eldano.Gui {
    public partial class FrmWelcome : Form {
        /// <summary>
        /// Set just before a close that must not prompt; the closing handler clears it again.
        /// </summary>
        bool loadNewGame = false;
        double speedUpRate = -1;
        int level = -1;

        public FrmWelcome() {
            InitializeComponent();

            this.FormClosing += new FormClosingEventHandler(this.frmWelcome_FormClosing);

            this.cmbLevel.SelectedIndex = 0;
        }

        private void frmWelcome_Load(object sender, EventArgs e) {
            this.udSpeedUpRate.Value = (decimal)Settings.CurrentSettings.DefaultSpeedUpRate;
            // A value equal to the one shown raises no ValueChanged, so the rate is taken here too.
            this.speedUpRate = (double)this.udSpeedUpRate.Value;
        }

        private void frmWelcome_FormClosing(object sender, FormClosingEventArgs e) {
            if (this.loadNewGame == true)
                this.loadNewGame = false;
            else {
                if (MessageBox.Show("Are you sure you want to exit Eldano?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    // Setting the flag before Application.Exit lets any further close of this form
                    // through without asking again.
                    this.loadNewGame = true;
                    Application.Exit();
                }
                else
                    e.Cancel = true;
            }
        }

        private void cmdHighScoreList_Click(object sender, EventArgs e) {
            Program.frmHighScores.ShowScoreList(this, -1);
        }

        private void cmdOptions_Click(object sender, EventArgs e) {
            Program.frmOptions.ShowDialog(this);
        }

        private void cmdExit_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void cmdPlayGame_Click(object sender, EventArgs e) {
            // -1 means no level picked; item 0 is never parsed, so selecting it, as the constructor
            // does, gives -1.
            if (this.level == -1) {
                MessageBox.Show("Please choose a level.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // load the configuration file
            ConfigurationFile f = Program.frmOptions.LoadConfigurationFile(Settings.CurrentSettings.BlockSize, true);

            // With no configuration file the game is not started and this form stays shown.
            if (f == null)
                return;

            // hide this form
            this.Hide();

            // start the game
            Program.frmMain.StartGame(f, this.level, this.speedUpRate);

            // close this form
            this.loadNewGame = true;
            // The flag set above makes this close skip the exit question.
            this.Close();
        }

        private void udSpeedUpRate_ValueChanged(object sender, EventArgs e) {
            this.speedUpRate = (double)this.udSpeedUpRate.Value;
        }

        private void cmbLevel_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.cmbLevel.SelectedIndex > 0) {
                // Every item past index 0 must read as an integer, or int.Parse throws.
                this.level = int.Parse(this.cmbLevel.SelectedItem.ToString());
            }
            else
                this.level = -1;
        }
    }
}

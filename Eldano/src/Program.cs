/*
 * Starts the application by loading settings from an XML file, creating each form once in static
 * fields that the whole assembly can reach, running the main form's message loop, and saving
 * settings once that loop returns.
 */
using System;
using System.Windows.Forms;

namespace Eldano
{
    internal static class Program
    {
        #region Properties
        /// <summary>
        /// Each form is created once in Main, before the message loop starts.
        /// </summary>
        internal static Eldano.Gui.FrmPause frmPause;
        internal static Eldano.Gui.FrmMain frmMain;
        internal static Eldano.Gui.FrmOptions frmOptions;
        internal static Eldano.Gui.FrmHighScores frmHighScores;
        internal static Eldano.Gui.FrmWelcome frmWelcome;
        internal static Eldano.Gui.FrmConfigFile frmConfigFile;
        internal static Eldano.Core.MusicPlayer musicPlayer;
        #endregion
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Settings are already loaded when the forms below are constructed.
            Eldano.Core.Settings.LoadSettings("Settings.xml");

            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            frmMain = new Eldano.Gui.FrmMain();
            frmPause = new Eldano.Gui.FrmPause();
            frmOptions = new Eldano.Gui.FrmOptions();
            frmHighScores = new Eldano.Gui.FrmHighScores();
            frmWelcome = new Eldano.Gui.FrmWelcome();
            frmConfigFile = new Eldano.Gui.FrmConfigFile();
            musicPlayer = null;

            // Blocks until the main form closes.
            Application.Run(frmMain);
            Eldano.Core.Settings.CurrentSettings.SaveSettings();
        }
    }
}

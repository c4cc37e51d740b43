/*
 * Exercises the game's windows the way a player would, against real settings and the default
 * configuration. StartProgram loads fresh settings into a new file and builds the shared windows
 * once, so every test after the first reuses the same FrmMain. Tests that open a modal window
 * first queue answers with Answer, whose timer acts on each window while ShowDialog runs its loop,
 * then check what the answers left behind. Private state of FrmMain and Game is read through
 * reflection, and drawn fields are checked by counting pixels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Eldano.Core;
using Eldano.Gui;
using Xunit;

namespace Eldano.Tests
{
    public class GuiTests
    {
        /// <summary>
        /// Set by each StartProgram call and read back by the options test to reload what the
        /// options window saved.
        /// </summary>
        static string settingsPath;

        /// <summary>Loads new settings and creates the windows as Program.Main does.</summary>
        static FrmMain StartProgram()
        {
            settingsPath = TestFiles.NewPath();
            Settings.LoadSettings(settingsPath);
            // The Program fields are static, so the windows are made by the first test only; later
            // tests get the same windows with newly loaded settings.
            if (Program.frmMain == null)
            {
                Program.frmMain = new FrmMain();
                Program.frmPause = new FrmPause();
                Program.frmOptions = new FrmOptions();
                Program.frmHighScores = new FrmHighScores();
                Program.frmWelcome = new FrmWelcome();
                Program.frmConfigFile = new FrmConfigFile();
            }
            return Program.frmMain;
        }

        static ConfigurationFile DefaultConfiguration()
        {
            return ConfigurationFile.LoadConfigurationFile(Settings.DefaultConfigurationFilePath);
        }

        static Game RunningGame(FrmMain main)
        {
            // Reads FrmMain's private game field through reflection, since the tests need the game
            // that StartGame made.
            return (Game)typeof(FrmMain).GetField("game", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls too; Single throws unless exactly one control anywhere
            // beneath parent has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Answers the modal windows that open next, one answer each, in order, as a person would.
        /// </summary>
        static void Answer(params Action<Form>[] answers)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            Form answered = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                // LastOrDefault takes the most recently opened modal window, skipping the one just
                // answered while it may still be closing.
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && f != answered);
                if (form == null)
                    return;
                answered = form;
                // The timer stops before the last answer runs, so the queue is never dequeued
                // while empty.
                if (queue.Count == 1)
                    timer.Stop();
                // A failed answer still closes its window, so the test goes on to fail on what the
                // answer did not record, rather than wait.
                try { queue.Dequeue()(form); }
                catch (Exception) { form.Close(); }
            };
            timer.Start();
        }

        /// <summary>
        /// The column is passed to the match as well, so a caller can count only a band of columns.
        /// </summary>
        static int CountPixels(Bitmap image, Func<int, Color, bool> match)
        {
            int count = 0;
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                    if (match(x, image.GetPixel(x, y)))
                        count++;
            return count;
        }

        static bool IsWhite(Color c)
        {
            // Compares ARGB values because Color equality also compares whether a color is named,
            // and GetPixel returns unnamed colors.
            return c.ToArgb() == Color.White.ToArgb();
        }

        [Fact]
        public void StartGameDrawsBothFieldsAndPreviews()
        {
            FrmMain main = StartProgram();
            ConfigurationFile config = DefaultConfiguration();
            main.StartGame(config, 1, 0);
            // The game is left paused once the state to check is set up.
            RunningGame(main).Paused = true;

            Bitmap top = Find<sysui.DrawingBox>(main, "boxTop").Image;
            Bitmap bottom = Find<sysui.DrawingBox>(main, "boxBottom").Image;
            // Each block takes 15 pixels a side, so a field 10 blocks wide and 20 high would draw
            // as 150 by 300.
            Assert.Equal(new Size(config.PlayingFieldWidth * 15, config.PlayingFieldHeight * 15), top.Size);
            Assert.Equal(top.Size, bottom.Size);
            // The first piece has fallen one row into the top field; the bottom field is empty.
            Assert.True(CountPixels(top, (x, c) => !IsWhite(c)) > 0);
            Assert.Equal(0, CountPixels(bottom, (x, c) => !IsWhite(c)));
            Assert.True(CountPixels(Find<sysui.DrawingBox>(main, "boxTopPreview").Image, (x, c) => !IsWhite(c)) > 0);
            Assert.True(CountPixels(Find<sysui.DrawingBox>(main, "boxBottomPreview").Image, (x, c) => !IsWhite(c)) > 0);
            Assert.Equal("Score: 0 points", Find<Label>(main, "lblInfo").Text);
        }

        [Fact]
        public void WelcomeWindowStartsTheGameAtTheSavedSpeedUpRate()
        {
            FrmMain main = StartProgram();
            // The welcome window starts the game from this configuration file.
            Settings.CurrentSettings.ConfigurationFilePath = Settings.DefaultConfigurationFilePath;
            // The rate that the speed-up box already shows when the window opens.
            Settings.CurrentSettings.DefaultSpeedUpRate = 1;
            Answer(welcome =>
            {
                Find<ComboBox>(welcome, "cmbLevel").SelectedIndex = 1;
                Find<Button>(welcome, "cmdPlayGame").PerformClick();
            });

            new FrmWelcome().ShowDialog(main);

            Game game = RunningGame(main);
            game.Paused = true;
            // The field comes back boxed, so 1.0 matches only if it holds a double equal to it.
            Assert.Equal(1.0, typeof(Game).GetField("speedupRate", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game));
        }

        [Fact]
        public void EscapePausesTheGameUntilThePauseWindowCloses()
        {
            FrmMain main = StartProgram();
            main.StartGame(DefaultConfiguration(), 1, 0);
            bool pausedMeanwhile = false;
            Answer(pause =>
            {
                pausedMeanwhile = RunningGame(main).Paused;
                pause.CancelButton.PerformClick();
            });

            // A key message carrying Escape is handed straight to PreProcessMessage, which must
            // report it handled; the pause window opens and is answered inside that call.
            Message key = Message.Create(main.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            Assert.True(main.PreProcessMessage(ref key));

            Assert.True(pausedMeanwhile);
            Assert.False(RunningGame(main).Paused);
            // The game is left paused again once the checks are done.
            RunningGame(main).Paused = true;
        }

        [Fact]
        public void NewHighScoreAsksTheNameAndShowsItsRank()
        {
            FrmMain main = StartProgram();
            string marked = null;
            // Two windows open in turn: first the name prompt, then the list with the new entry
            // selected.
            Answer(prompt =>
            {
                prompt.Controls.OfType<TextBox>().Single().Text = "Tester";
                prompt.AcceptButton.PerformClick();
            }, list =>
            {
                ListViewItem item = Find<ListView>(list, "lstScores").SelectedItems.Cast<ListViewItem>().Single();
                // Joins the cells of the selected row, rank first, as "1 Tester 100".
                marked = string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                list.AcceptButton.PerformClick();
            });

            Program.frmHighScores.AddNewScore(100, main);

            Assert.Equal("1 Tester 100", marked);
            Assert.Equal("Tester", Settings.CurrentSettings.HighScoreList[0].Name);
            Assert.Equal(10, Settings.CurrentSettings.HighScoreList.Count);
        }

        [Fact]
        public void ConfigurationPreviewShowsEveryPieceTemplate()
        {
            FrmMain main = StartProgram();
            ConfigurationFile config = DefaultConfiguration();
            Bitmap shown = null;
            Answer(window =>
            {
                shown = Find<sysui.DrawingBox>(window, "boxPreviews").Image;
                window.AcceptButton.PerformClick();
            });

            Program.frmConfigFile.DrawPreviews(config, main);

            // The templates stand in a row one block apart, each red in the middle of its blocks.
            Assert.NotNull(shown);
            // The first template starts one block in. With widths 3 and 2, they span 15 to 60 and
            // 75 to 105, and left ends at 120, which must equal the image width.
            int left = 15;
            for (int i = 0; i < config.PieceTemplatesCount; i++)
            {
                int right = left + config.GetPieceTemplate(i).Width * 15;
                // The lambda runs at once inside CountPixels, so it sees the current left and
                // right.
                Assert.True(CountPixels(shown, (x, c) => x >= left && x < right && c.ToArgb() == Color.Red.ToArgb()) >= 9);
                left = right + 15;
            }
            Assert.Equal(left, shown.Width);
        }

        [Fact]
        public void OptionsSaveAndApplyTheirSettings()
        {
            FrmMain main = StartProgram();
            main.StartGame(DefaultConfiguration(), 1, 0);
            RunningGame(main).Paused = true;
            Answer(options =>
            {
                Find<NumericUpDown>(options, "numSpeedUpRate").Value = 25;
                Find<CheckBox>(options, "chkFullScreen").Checked = true;
                options.AcceptButton.PerformClick();
            });

            Program.frmOptions.ShowDialog(main);

            Assert.True(main.TopMost);
            Assert.Equal(Settings.DefaultConfigurationFilePath, Settings.CurrentSettings.ConfigurationFilePath);
            // Reloading from the file checks what was written to disk, not only what is held in
            // memory.
            Settings saved = Settings.LoadSettings(settingsPath);
            Assert.Equal(25, saved.DefaultSpeedUpRate);
            Assert.True(saved.Fullscreen);

            // The File menu's Full screen item switches back to windowed.
            ToolStripMenuItem file = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
            file.DropDownItems.Cast<ToolStripItem>().Single(i => i.Name == "mnuFullScreen").PerformClick();
            Assert.False(main.TopMost);
        }

        [Fact]
        public void OptionsCancelKeepsThePlayList()
        {
            FrmMain main = StartProgram();
            // A copy, so the comparison below is not made against the list the window may change
            // in place.
            List<string> playList = new List<string>(Settings.CurrentSettings.PlayList);
            Answer(options =>
            {
                Find<ListBox>(options, "lstPlayList").SelectedIndex = 0;
                Find<Button>(options, "cmdMusicRemove").PerformClick();
                options.CancelButton.PerformClick();
            });

            new FrmOptions().ShowDialog(main);

            Assert.Equal(playList, Settings.CurrentSettings.PlayList);
        }
    }
}

/*
 * Checks configuration parsing and its error texts, high score ranking and reset, and settings
 * that are saved, reloaded and corrected when out of range. Every input file is written fresh for
 * the test that uses it.
 */
using System;
using System.IO;
using Eldano.Core;
using Xunit;

namespace Eldano.Tests
{
    public class CoreTests
    {
        [Fact]
        public void ConfigurationFileReadsSizesAndPieces()
        {
            // The file gives the width, then the height, then piece rows. An empty line ends a
            // template, and two in a row still yield two templates.
            ConfigurationFile config = ConfigurationFile.LoadConfigurationFile(
                TestFiles.Write("6\n5\n-**\n**-\n\n\n***\n"));
            int width, height;
            config.GetMaximumPieceDimensions(out width, out height);

            Assert.Equal(6, config.PlayingFieldWidth);
            Assert.Equal(5, config.PlayingFieldHeight);
            Assert.Equal(2, config.PieceTemplatesCount);
            // Width 3 and height 2 both come from the first template, since the second is 3 by 1.
            Assert.Equal(3, width);
            Assert.Equal(2, height);
        }

        /// <summary>
        /// The first case shows that several errors are reported together, one per line, and that a
        /// zero width also fails the size check. Only the last message has no trailing newline.
        /// </summary>
        [Theory]
        [InlineData("0\n5\n*\n", "Incorrect field width: The width should be positive.\nThe playingfield is smaller than the largest piece.\n")]
        [InlineData("5\n101\n*\n", "Incorrect field height: The height should be at most 100.\n")]
        [InlineData("5\n5\n", "At least one piece template should be present.\n")]
        [InlineData("5\n5\n*\n\n*-*\n", "Piece template 2 is either too big or inconsistent.\n")]
        [InlineData("2\n5\n***\n", "The playingfield is smaller than the largest piece.\n")]
        [InlineData("5\n5\n*x\n", "Unsupported character in file.")]
        public void ConfigurationFileRejectsBadFilesWithTheirMessage(string text, string message)
        {
            FormatException e = Assert.Throws<FormatException>(
                () => ConfigurationFile.LoadConfigurationFile(TestFiles.Write(text)));
            Assert.Equal(message, e.Message);
        }

        [Fact]
        public void HighScoresInsertByRankAndClear()
        {
            HighScores scores = new HighScores();
            // Clearing with false is expected to give ten defaults, led by user10, each scoring 0.
            // Clearing with true keeps the current leader.
            scores.ClearList(new HighScores(), false);
            Assert.Equal(10, scores.Count);
            Assert.Equal("user10", scores[0].Name);

            // The list stays at ten, so an insert pushes an entry out. A score of 0 does not rank
            // and returns -1.
            Assert.Equal(0, scores.InsertScore(new Score(50, "first")));
            // A tie goes below the score already there.
            Assert.Equal(1, scores.InsertScore(new Score(50, "second")));
            Assert.Equal(-1, scores.InsertScore(new Score(0, "none")));
            Assert.Equal(10, scores.Count);
            Assert.Equal("second", scores[1].Name);

            scores.ClearList(new HighScores(), true);
            Assert.Equal("first", scores[0].Name);
            scores.ClearList(new HighScores(), false);
            Assert.Equal(0, scores[0].FinalScore);

            // With nine entries, InsertScore is expected to throw exactly Exception.
            scores.RemoveAt(0);
            Assert.Throws<Exception>(() => scores.InsertScore(new Score(5, "short")));
        }

        [Fact]
        public void SettingsAreSavedAndLoadedBack()
        {
            string path = TestFiles.NewPath();
            Settings settings = Settings.LoadSettings(path);
            Assert.True(File.Exists(path));
            Assert.Equal(10, settings.HighScoreList.Count);

            settings.BlockSize = 20;
            settings.HighScoreList.InsertScore(new Score(70, "saved"));
            settings.SaveSettings();

            Settings loaded = Settings.LoadSettings(path);
            // Each load builds a new object and makes it the current settings.
            Assert.NotSame(settings, loaded);
            Assert.Same(loaded, Settings.CurrentSettings);
            Assert.Equal(20, loaded.BlockSize);
            Assert.Equal("saved", loaded.HighScoreList[0].Name);
        }

        [Fact]
        public void SettingsOutOfRangeFallBackWhenLoaded()
        {
            string path = TestFiles.NewPath();
            Settings settings = Settings.LoadSettings(path);
            // On load, the too-large block size falls back to MinimalBlockSize, the shading size
            // to 7, and the nine-entry list returns to ten.
            settings.BlockSize = 60;
            settings.ShadingSize = 8;
            settings.HighScoreList.RemoveAt(0);
            settings.SaveSettings();

            Settings loaded = Settings.LoadSettings(path);
            Assert.Equal(Settings.MinimalBlockSize, loaded.BlockSize);
            Assert.Equal(7, loaded.ShadingSize);
            Assert.Equal(10, loaded.HighScoreList.Count);
        }
    }
}

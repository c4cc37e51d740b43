/*
 * Holds user options and high scores, stored through the syscore store. LoadSettings reads them
 * into the static CurrentSettings and repairs out-of-range values. It also remembers the path, so
 * SaveSettings targets the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Eldano.Core
{
    [Serializable]
    public class Settings
    {
        public const int MinimalBlockSize = 15;
        public const int MaximalBlockSize = 50;
        //default initialization
        public static string DefaultConfigurationFilePath = Path.GetFullPath(@"Configuration\default_config.txt");
        public static string DefaultMusicFilePath = Path.GetFullPath(@"Music\tetris.mp3");
        public static Settings CurrentSettings;

        public bool Fullscreen = false;
        public double DefaultSpeedUpRate = 10; //speedup in %/lvl
        public string ConfigurationFilePath;
        public int BlockSize = MinimalBlockSize;
        public int ShadingSize = 6;
        public HighScores HighScoreList = new HighScores();
        public HighScores HighScoreDef = new HighScores();
        public List<string> PlayList = new List<string>();
        public bool PlayMusic = false;
        [NonSerialized]
        private string filePath;

        public void SaveSettings()
        {
            syscore.XMLStoreBase<Settings> s = new syscore.XMLStoreBase<Settings>();
            s.Comment = "© Sample Studio 2008";
            s.Path = filePath;
            s.InnerData = this;
            s.SaveSettings();
        }

        public static Settings LoadSettings(string path)
        {
            syscore.XMLStoreBase<Settings> s = new syscore.XMLStoreBase<Settings>();
            s.Comment = "© Sample Studio 2008";
            s.Path = Path.GetFullPath(path);
            CurrentSettings = s.LoadSettings();
            Settings c = CurrentSettings;
            c.filePath = s.Path;
            // Replaces the high-score table only if it does not hold exactly ten entries.
            c.HighScoreList.ClearList(c.HighScoreDef, true);
            if( c.PlayList.Count == 0 )
                c.PlayList.Add(DefaultMusicFilePath);
            // An out-of-range block size falls back to the minimum, e.g. 60 becomes 15.
            if( c.BlockSize < MinimalBlockSize || c.BlockSize > MaximalBlockSize )
                c.BlockSize = MinimalBlockSize;
            // Shading on both sides must fit inside a block: with BlockSize 15 and ShadingSize 8,
            // 16 exceeds 15, so shading becomes 7.
            if( c.ShadingSize * 2 > c.BlockSize )
                c.ShadingSize = c.BlockSize / 2;

            return c;
        }
    }
}

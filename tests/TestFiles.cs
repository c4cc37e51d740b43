using System;
using System.IO;
using Eldano.Core;
using Xunit;

// Settings.CurrentSettings and the program's windows are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eldano.Tests
{
    static class TestFiles
    {
        public static string Write(string text)
        {
            string path = Path.Combine(Path.GetTempPath(), "eldano-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, text);
            return path;
        }

        public static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), "eldano-" + Guid.NewGuid() + ".xml");
        }

        /// <summary>Loads fresh default settings from a new file, as Program.Main does.</summary>
        public static Settings LoadNewSettings()
        {
            return Settings.LoadSettings(NewPath());
        }
    }
}

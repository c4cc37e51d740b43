using System;
using System.IO;
using Xunit;

// Settings.CurrentSettings and the program's windows are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Eldano.Tests
{
    /// <summary>Files of the tests, written in the working folder (the test output folder).</summary>
    static class TestFiles
    {
        public static string Write(string text)
        {
            string path = Path.GetFullPath("eldano-" + Guid.NewGuid() + ".txt");
            File.WriteAllText(path, text);
            return path;
        }

        public static string NewPath()
        {
            return Path.GetFullPath("eldano-" + Guid.NewGuid() + ".xml");
        }
    }
}

/*
 * Checks that NetDataContractStoreBase writes an object to an XML file and reads it back. It is
 * checked with either serializer, after the assembly name stored in the file is rewritten, and
 * where no file exists yet.
 */
using System.IO;
using System.Text.RegularExpressions;
using Eldano.Core;
using syscore;
using Xunit;

namespace Eldano.Tests
{
    public class SyscoreTests
    {
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NetDataContractStoreSavesAndLoadsBack(bool useNetSerializer)
        {
            string path = TestFiles.NewPath();
            NetDataContractStoreBase<Score> store = new NetDataContractStoreBase<Score>();
            store.Path = path;
            store.UseNetSerializer = useNetSerializer;
            store.Comment = "scores";
            store.InnerData = new Score(42, "stored");
            store.SaveSettings();

            NetDataContractStoreBase<Score> reader = new NetDataContractStoreBase<Score>();
            reader.Path = path;
            reader.UseNetSerializer = useNetSerializer;
            Score loaded = reader.LoadSettings();

            Assert.Equal(42, loaded.FinalScore);
            Assert.Equal("stored", loaded.Name);
            // The Comment is written into the file as an XML comment.
            Assert.Contains("<!--scores-->", File.ReadAllText(path));
        }

        [Fact]
        public void NetDataContractStoreLoadsTheStoredTypeWhateverAssemblyTheFileNames()
        {
            string path = TestFiles.NewPath();
            NetDataContractStoreBase<Score> store = new NetDataContractStoreBase<Score>();
            store.Path = path;
            store.InnerData = new Score(7, "moved");
            store.SaveSettings();
            // The same settings as written by a build whose assembly has another name.
            File.WriteAllText(path, Regex.Replace(File.ReadAllText(path), "z:Assembly=\"[^\"]*\"", "z:Assembly=\"Other.Build\""));

            NetDataContractStoreBase<Score> reader = new NetDataContractStoreBase<Score>();
            reader.Path = path;
            Score loaded = reader.LoadSettings();

            Assert.Equal(7, loaded.FinalScore);
            Assert.Equal("moved", loaded.Name);
        }

        [Fact]
        public void NetDataContractStoreWritesANewObjectWhereNoFileIs()
        {
            string path = TestFiles.NewPath();
            NetDataContractStoreBase<Score> store = new NetDataContractStoreBase<Score>();
            store.Path = path;
            // With no file at the path, loading gives a new Score with no name and writes the
            // file.
            Score created = store.LoadSettings();

            Assert.Null(created.Name);
            Assert.True(File.Exists(path));
        }
    }
}

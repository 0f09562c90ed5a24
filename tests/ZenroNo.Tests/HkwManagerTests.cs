/*
 * Checks HkwManager, the tree of categories, keywords and synonyms read from indented text files.
 * The tests cover loading and merging two files, path, cloud and synonym queries, saving and
 * reloading, and how bad lines and missing files are handled. The folder's keywords.txt is
 * tab-indented, while the file written here uses two spaces.
 */
using System.IO;
using System.Linq;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class HkwManagerTests
    {
        [Fact]
        public void LoadMergeSaveAndQueryAKeywordFile()
        {
            string folder = TestData.PicasaFolder();
            string other = Path.Combine(folder, "more.txt");
            // Its [People] and Family merge with the existing ones, adding Friends/Eve and Bob,
            // whose synonym {Family} has the same name as an ancestor.
            File.WriteAllText(other, "[People]\n  Friends\n    Eve\n  Family\n    Bob\n      {Family}\n");

            HkwManager hkw = new HkwManager();
            Assert.True(hkw.LoadFile(Path.Combine(folder, "keywords.txt")));
            // The second argument true merges into the tree already loaded instead of replacing
            // it.
            Assert.True(hkw.LoadFile(other, true));
            // merging keeps the file name of the first file
            Assert.Equal(Path.Combine(folder, "keywords.txt"), hkw.Filename);

            // The boolean chooses whether categories such as [People] appear in the path. Without
            // them Carol is Family/Carol Jones; with them Bob is People/Family/Bob. A name not in
            // the tree comes back as itself.
            Assert.Equal(new[] { "Family/Carol Jones" }, hkw.KeywordPathsStrings("Carol Jones", false, "/"));
            Assert.Equal(new[] { "People/Family/Bob" }, hkw.KeywordPathsStrings("Bob", true, "/"));
            Assert.Equal(new[] { "Unknown" }, hkw.KeywordPathsStrings("Unknown", true, "/"));
            // The cloud is the keyword, its ancestor keywords and its synonyms, here in
            // alphabetical order; passing true adds the categories.
            Assert.Equal(new[] { "Caro", "Carol Jones", "Family" }, hkw.KeywordCloudStrings("Carol Jones", false));
            Assert.Contains("People", hkw.KeywordCloudStrings("Carol Jones", true));
            Assert.Equal(new[] { "Caro", "Family" }, hkw.AllSynonyms());
            // a synonym named as an ancestor is in the cloud once
            Assert.Equal(2, hkw.RootNode.FindNodes("Bob")[0].KeywordCloud().Length);

            string saved = Path.Combine(folder, "saved.txt");
            Assert.True(hkw.SaveAs(saved));
            Assert.Equal(saved, hkw.Filename);
            // Saving indents with one tab per level and puts siblings in alphabetical order: Bob
            // lands between Alice Smith and Carol Jones, and Family before Friends. Line ends are
            // normalised before comparing.
            Assert.Equal(
                "[People]\n\tFamily\n\t\tAlice Smith\n\t\tBob\n\t\t\t{Family}\n\t\tCarol Jones\n\t\t\t{Caro}\n\tFriends\n\t\tEve\n",
                File.ReadAllText(saved).Replace("\r\n", "\n"));

            HkwManager reloaded = new HkwManager();
            Assert.True(reloaded.LoadFile(saved));
            // The reloaded tree must equal the merged one, so saving then loading loses nothing
            // tested here.
            Assert.True(reloaded.RootNode.Equals(hkw.RootNode));
        }

        [Fact]
        public void InvalidLinesAreSkippedAndMissingFilesRefused()
        {
            string folder = TestData.NewFolder();
            string file = Path.Combine(folder, "bad.txt");
            // The lines with an unclosed brace or bracket are dropped, A and B still load, and
            // LoadFile returns true.
            File.WriteAllText(file, "A\n  {Broken\n  [Also broken\n  B\n");
            HkwManager hkw = new HkwManager();
            Assert.True(hkw.LoadFile(file));
            Assert.Equal(new[] { "A", "B" }, hkw.AllKeywordsAndCategories());
            Assert.False(hkw.LoadFile(Path.Combine(folder, "missing.txt")));
            // SaveAs returns false when the target directory does not exist.
            Assert.False(hkw.SaveAs(Path.Combine(folder, "no", "such", "dir.txt")));
        }
    }
}

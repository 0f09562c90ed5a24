/*
 * Checks Options, the name-to-string settings and per-file-type entries (OptionsForFile) kept in
 * the ini file. The tests cover writing and reading back, finding file types by extension and by
 * name, and the defaults after a file that cannot be read. Setting a value turns NeedSaving on,
 * and a successful write turns it off.
 */
using System.IO;
using System.Linq;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void WrittenOptionsAndFileTypesAreReadBack()
        {
            string ini = Path.Combine(TestData.NewFolder(), Options.IniFilename);
            Options options = new Options();
            options[Options.XmpRating] = "true";
            options[Options.IptcKeywordFacePathSep] = "|";
            Assert.True(options.NeedSaving);
            OptionsForFile raw = new OptionsForFile("Raw", new[] { "orf", "cr3" });
            raw.UseXmpSidecar = true;
            // Exactly two file types are written: Default, with no extensions, and Raw.
            options.OptionsForFile = new[] { new OptionsForFile("Default", new string[0]), raw };
            Assert.True(options.WriteToFile(ini));
            Assert.False(options.NeedSaving);

            Options read = new Options();
            Assert.True(read.ReadFromFile(ini));
            Assert.Equal("true", read[Options.XmpRating]);
            Assert.Equal("|", read[Options.IptcKeywordFacePathSep]);
            Assert.Equal(2, read.OptionsForFile.Length);
            // Lookup by extension ignores case and a leading dot, so .CR3 and orf both find the
            // Raw entry.
            Assert.True(read.FileOptionsForExtension(".CR3").UseXmpSidecar);
            Assert.Equal(new[] { "orf", "cr3" }, read.FileOptionsForExtension("orf").extensions);
            // An extension that no entry lists falls back to the default entry.
            Assert.True(read.FileOptionsForExtension("jpg").IsDefault);

            // the options as they come give every file type entry again
            Assert.True(new Options().WriteToFile(ini));
            Assert.True(read.ReadFromFile(ini));
            // Fresh Options write the built-in file types, replacing the two written before; for
            // example rw2 belongs to an entry listing raw and rw2.
            Assert.Equal(new Options().OptionsForFile.Length, read.OptionsForFile.Length);
            Assert.Equal(new[] { "raw", "rw2" }, read.FileOptionsForExtension("rw2").extensions);
        }

        [Fact]
        public void AnUnreadableFileGivesTheDefaults()
        {
            string ini = Path.Combine(TestData.NewFolder(), Options.IniFilename);
            // The closing tag is missing, so the XML cannot be parsed and nothing of it is taken.
            File.WriteAllText(ini, "<options><option Name=\"XmpRating\" Value=\"true\"/>");
            Options options = new Options();
            Assert.False(options.ReadFromFile(ini));
            // After the failed read each value is its default: empty for this switch, <internal>
            // for the exiftool path, and four extensions for JPEG, with nothing to save.
            Assert.Equal("", options[Options.XmpRating]);
            Assert.Equal("<internal>", options[Options.ExifToolPath]);
            Assert.Equal(new[] { "jpg", "jpeg", "jpe", "thm" }, options.FileOptionsForName("JPEG").extensions);
            Assert.False(options.NeedSaving);
        }
    }
}

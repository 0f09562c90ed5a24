/*
 * Checks that FileTagger.ExecuteFileTagging writes faces, subjects, keywords and ratings from
 * Picasa data into a picture. The results are read back with XMP or by running exiftool. Each test
 * builds a fresh folder with TestData.PicasaFolder, reads the PicasaIniEntry and contacts from it,
 * fills a TaggingOptions and calls Tag. Tag hooks the static FileTagger.Logging event for that one
 * call only, so the messages land in this instance's log. Parallel runs are switched off for the
 * assembly, so no two tests hook the event at once.
 */
using System.Collections.Generic;
using System.IO;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class FileTaggerTests
    {
        /// <summary>
        /// Collects every message FileTagger reports during this test's Tag calls. xUnit makes a
        /// new instance for each test, so the list starts empty and log[0] is the first message of
        /// the test.
        /// </summary>
        private readonly List<FileTagger.LoggerEventArg> log = new List<FileTagger.LoggerEventArg>();

        private bool Tag(PicasaIniEntry entry, PicasaContactManager contacts, TaggingOptions tagOpts)
        {
            FileTagger.LoggerHandler handler = e => log.Add(e);
            // The event is static, so the handler is removed in finally; this keeps later tests'
            // messages out of this log even when tagging throws.
            FileTagger.Logging += handler;
            try
            {
                return FileTagger.ExecuteFileTagging(entry, contacts, tagOpts);
            }
            finally
            {
                FileTagger.Logging -= handler;
            }
        }

        /// <summary>
        /// Options shared by the face tests. Exiftool gets the config unpacked from the program's
        /// resources, which the exiftool query in the first test also needs to read the ObroTor
        /// tags. The folder's keyword file gives the face names their Family paths, and all XMP
        /// face and subject switches are on.
        /// </summary>
        private static TaggingOptions FaceOptions(string folder)
        {
            TaggingOptions tagOpts = new TaggingOptions();
            tagOpts.ExiftoolExePath = TestData.Exiftool;
            tagOpts.ExiftoolConfigFile = InternalResources.UnpackExiftoolConfig();
            tagOpts.KeywordManager = new HkwManager();
            tagOpts.KeywordManager.LoadFile(Path.Combine(folder, "keywords.txt"));
            tagOpts.XmpFaceAddFace = true;
            tagOpts.XmpFaceAddObroTorPicasa = true;
            tagOpts.XmpFaceAddObroTorFaceInfo = true;
            tagOpts.XmpSubjectAddFace = true;
            tagOpts.XmpSubjectAddFacePath = true;
            return tagOpts;
        }

        [Fact]
        public void WritesThePicasaFacesIntoThePicture()
        {
            string folder = TestData.PicasaFolder();
            PicasaIniEntry entry = PicasaIniEntry.GetEntries(Path.Combine(folder, "family.jpg"), false)[0];
            PicasaContactManager contacts = new PicasaContactManager();
            contacts.ReadContactsFile(Path.Combine(folder, "contacts.xml"));
            TaggingOptions tagOpts = FaceOptions(folder);
            // A face marked by the user, not read from Picasa; the assertion below expects it
            // ahead of the two Picasa faces.
            tagOpts.UserDefinedFaces = new[] { new TaggingFace("Bob", 0.1f, 0.6f, 0.1f, 0.2f) };

            Assert.True(Tag(entry, contacts, tagOpts));
            XMP xmp = new XMP();
            Assert.True(xmp.LoadFile(entry.Filename));
            Assert.Equal(new[] { "Bob", "Alice Smith", "Carol Jones" }, System.Array.ConvertAll(xmp.Faces, f => f.Name));
            // Alice's rectangle keeps the X and height read from .picasa.ini (0.25 and 0.3, as
            // PicasaDataTests also asserts), compared to three decimal places.
            Assert.Equal(0.25f, xmp.Faces[1].Rect.X, 3);
            Assert.Equal(0.3f, xmp.Faces[1].Rect.Height, 3);
            // Each Picasa face goes into dc:subject both by name and by its keyword path from
            // keywords.txt.
            foreach (string subject in new[] { "Alice Smith", "Family/Alice Smith", "Carol Jones", "Family/Carol Jones" })
            {
                Assert.Contains(subject, xmp.DC_Subject);
            }
            // the per-face tags of the config are lists: one value per face
            string names = TestData.Run(TestData.Exiftool, "-config " + tagOpts.ExiftoolConfigFile + " -s3 -XMP-ObroTorPicasa:PicasaContactName -XMP-ObroTorFaceInfo:HierarchicalFaceNames " + entry.Filename);
            // -s3 prints only values, one tag per line; the expected text has no Bob, so these
            // Picasa-specific tags hold only the faces from .picasa.ini.
            Assert.Equal("Alice Smith, Carol Jones\nFamily/Alice Smith, Family/Carol Jones\n", names);

            // tagged again, a face of the same name and place is replaced, not added
            tagOpts.UserDefinedFaces = new TaggingFace[0];
            // The overlap percentage comes from the default Options, as the program would use it;
            // if that value does not parse, TryParse sets the field to 0.
            int.TryParse(new Options()[Options.FaceAreaOverlapPercent], out tagOpts.FaceAreaOverlapPercent);
            Assert.True(Tag(entry, contacts, tagOpts));
            xmp.LoadFile(entry.Filename);
            // Still three faces after a second run over the same Picasa data with no user face
            // given.
            Assert.Equal(3, xmp.Faces.Length);
        }

        [Fact]
        public void ErrorsAreLoggedAndLeaveThePictureUnchanged()
        {
            string folder = TestData.PicasaFolder();
            // Non-recursive, so entries[0] is family.jpg (two faces) and entries[1] is other.jpg
            // (none), in the order PicasaDataTests asserts.
            List<PicasaIniEntry> entries = PicasaIniEntry.GetEntries(folder, false);
            PicasaContactManager contacts = new PicasaContactManager();
            byte[] before = File.ReadAllBytes(entries[0].Filename);

            TaggingOptions tagOpts = FaceOptions(folder);
            // An exiftool path that does not exist makes tagging return false, and the first
            // logged message is an Error that names that path.
            tagOpts.ExiftoolExePath = Path.Combine(folder, "no-exiftool");
            Assert.False(Tag(entries[0], contacts, tagOpts));
            Assert.Equal(FileTagger.LoggerEventReason.Error, log[0].Reason);
            Assert.Contains("no-exiftool", log[0].Message);

            tagOpts = FaceOptions(folder);
            // A missing config file fails the same way, with the path in the latest message. The
            // picture's bytes are then compared with the copy taken before both failed runs.
            tagOpts.ExiftoolConfigFile = Path.Combine(folder, "missing.cfg");
            Assert.False(Tag(entries[0], contacts, tagOpts));
            Assert.Contains("missing.cfg", log[log.Count - 1].Message);
            Assert.Equal(before, File.ReadAllBytes(entries[0].Filename));

            // a picture without faces: nothing to do for face options
            Assert.True(Tag(entries[1], contacts, FaceOptions(folder)));
            // Tagging a picture that has no faces with face options only still returns true, but
            // the last message is a Warning.
            Assert.Equal(FileTagger.LoggerEventReason.Warning, log[log.Count - 1].Reason);
        }

        [Fact]
        public void RatingAndHierarchicalKeywords()
        {
            string folder = TestData.PicasaFolder();
            PicasaIniEntry entry = PicasaIniEntry.GetEntries(Path.Combine(folder, "family.jpg"), false)[0];
            PicasaContactManager contacts = new PicasaContactManager();
            contacts.ReadContactsFile(Path.Combine(folder, "contacts.xml"));
            TaggingOptions tagOpts = new TaggingOptions();
            tagOpts.ExiftoolExePath = TestData.Exiftool;
            tagOpts.KeywordManager = new HkwManager();
            tagOpts.KeywordManager.LoadFile(Path.Combine(folder, "keywords.txt"));
            // A rating of 4, IPTC keywords from face names and their keyword clouds, and a
            // Lightroom hierarchical subject with '|' between path parts.
            tagOpts.XmpRating = 4;
            tagOpts.IptcKeywordAddFace = true;
            tagOpts.IptcKeywordAddFaceCloud = true;
            tagOpts.XmpLrSubjectAddFacePath = true;
            tagOpts.XmpLrSubjectPathSep = "|";

            Assert.True(Tag(entry, contacts, tagOpts));
            XMP xmp = new XMP();
            xmp.LoadFile(entry.Filename);
            Assert.Equal(4, xmp.Rating);
            string tags = TestData.Run(TestData.Exiftool, "-s3 -sep ; -IPTC:Keywords -XMP-lr:HierarchicalSubject " + entry.Filename);
            // -sep ; joins list items. Keywords list each face name, then its cloud without
            // repeats: Alice Smith adds Family, and Carol Jones adds only Caro because Family is
            // already there. The hierarchical subjects use the '|' separator.
            Assert.Equal("Alice Smith;Family;Carol Jones;Caro\nFamily|Alice Smith;Family|Carol Jones\n", tags);

            // rating 0 removes it
            tagOpts.XmpRating = 0;
            Assert.True(Tag(entry, contacts, tagOpts));
            xmp.LoadFile(entry.Filename);
            // XMP.Rating reads -1 when the picture has no rating at all.
            Assert.Equal(-1, xmp.Rating);
        }
    }
}

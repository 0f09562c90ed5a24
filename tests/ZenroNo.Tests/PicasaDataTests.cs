/*
 * Checks reading Picasa's data. PicasaIniEntry.GetEntries turns a picture, or a folder with its
 * .picasa.ini, into one entry per picture with face boxes and face ids. PicasaContactManager reads
 * contacts.xml to find the contact of a face. Alice's face id is her contact id itself. Carol's
 * face id is listed in the [Contacts] section with an alias that matches the subject id of her
 * contact. Relative paths are accepted, and sections for absent files or albums are not attached
 * to any picture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class PicasaDataTests
    {
        private static PicasaIniEntry Entry(List<PicasaIniEntry> entries, string name)
        {
            // Returns null when no entry has that file name.
            return entries.Find(e => Path.GetFileName(e.Filename) == name);
        }

        [Fact]
        public void ReadsFacesAliasesAndContactsOfAFolder()
        {
            string folder = TestData.PicasaFolder();
            List<PicasaIniEntry> entries = PicasaIniEntry.GetEntries(folder, false);

            // media files only, no sub-folder when not recursive
            Assert.Equal(new[] { "family.jpg", "other.jpg" }, entries.ConvertAll(e => Path.GetFileName(e.Filename)).ToArray());
            PicasaIniEntry family = Entry(entries, "family.jpg");
            // Faces keep the order of the faces= line.
            Assert.Equal(new[] { TestData.AliceId, TestData.CarolFaceId }, family.Faces.ConvertAll(f => f.Id).ToArray());
            // The asserted box of Alice's face: 0.25 for X, 0.2 wide and 0.3 high.
            Assert.Equal(0.25f, family.Faces[0].Box.X, 3);
            Assert.Equal(0.2f, family.Faces[0].Box.Width, 3);
            Assert.Equal(0.3f, family.Faces[0].Box.Height, 3);
            // The alias is the second field of the face id's line in [Contacts].
            Assert.Equal("abcdef0123456789", family.GetAlias(TestData.CarolFaceId).AliasId);
            Assert.Empty(Entry(entries, "other.jpg").Faces);

            PicasaContactManager contacts = new PicasaContactManager();
            Assert.True(contacts.ReadContactsFile(Path.Combine(folder, "contacts.xml")));
            // All three contacts are counted, including Dave, who has no face.
            Assert.Equal(3, contacts.Count);
            Assert.Equal("Alice Smith", contacts.ContactForFace(family, family.Faces[0]).Name);
            // The email0 attribute becomes the first EmailAdresses entry.
            Assert.Equal("alice@example.org", contacts.ContactForFace(family, family.Faces[0]).EmailAdresses[0]);
            // Carol is found through her alias, which equals the subject id of her contact.
            Assert.Equal("Carol Jones", contacts.ContactForFace(family, family.Faces[1]).Name);
        }

        [Fact]
        public void RecursiveEntriesFollowSubfoldersAlsoFromARelativePath()
        {
            string folder = TestData.PicasaFolder();
            string cwd = Environment.CurrentDirectory;
            try
            {
                // The folder is given by its name relative to its parent, so the entries must be
                // found through the working directory.
                Environment.CurrentDirectory = Path.GetDirectoryName(folder);
                List<PicasaIniEntry> entries = PicasaIniEntry.GetEntries(Path.GetFileName(folder), true);
                Assert.NotNull(Entry(entries, "beach.jpg"));
                // Three with recursion: family.jpg, other.jpg and sub/beach.jpg.
                Assert.Equal(3, entries.Count);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void SectionsOfMissingPicturesAndAlbumsAreNotGivenToThePictureBefore()
        {
            string folder = TestData.NewFolder();
            TestData.Jpeg(Path.Combine(folder, "a.jpg"));
            // a.jpg exists, gone.jpg does not, and [.album:x] is an album section.
            File.WriteAllText(Path.Combine(folder, ".picasa.ini"),
                "[a.jpg]\nfaces=rect64(4000333373338000)," + TestData.AliceId + "\n" +
                "[gone.jpg]\nfaces=rect64(a0003333c8008000)," + TestData.CarolFaceId + "\n" +
                "[.album:x]\nname=Trip\n");
            // Only a.jpg yields an entry.
            PicasaIniEntry a = Assert.Single(PicasaIniEntry.GetEntries(folder, false));
            Assert.Equal(TestData.AliceId, Assert.Single(a.Faces).Id);
            // Content() gives the section's lines without its header, ending in
            // Environment.NewLine, so neither the gone.jpg faces nor the album name are appended
            // to a.jpg.
            Assert.Equal("faces=rect64(4000333373338000)," + TestData.AliceId + Environment.NewLine, a.Content());
        }

        [Fact]
        public void SinglePictureAndMissingFiles()
        {
            string folder = TestData.PicasaFolder();
            // A file path yields just that picture, even with recursion on.
            List<PicasaIniEntry> entries = PicasaIniEntry.GetEntries(Path.Combine(folder, "family.jpg"), true);
            Assert.Equal(2, Assert.Single(entries).Faces.Count);
            // A file that is not a picture yields no entry.
            Assert.Empty(PicasaIniEntry.GetEntries(Path.Combine(folder, "notes.txt"), true));

            PicasaContactManager contacts = new PicasaContactManager();
            Assert.False(contacts.ReadContactsFile(Path.Combine(folder, "missing.xml")));
            // ReadContactsFile returns false both for a missing file and for one that is not
            // contacts XML; nothing is loaded, so no contact is found afterwards.
            Assert.False(contacts.ReadContactsFile(Path.Combine(folder, ".picasa.ini")));
            Assert.Null(contacts.ContactById(TestData.AliceId));
        }
    }
}

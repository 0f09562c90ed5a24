/*
 * Drives the Windows Forms main window as a user would. Start writes the ini file (contacts file,
 * keyword file, exiftool path) into a fresh Picasa folder, makes that folder the working directory
 * and shows MainForm on it. Menu clicks items by name, and a dialog opened from a menu is answered
 * by TestData.OnDialog. Its timer fires inside the modal loop of ShowDialog, so it must be set up
 * before the click. The working directory and PATH belong to the whole process, so Dispose
 * restores both after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    /// <summary>
    /// The program as a user starts it: in a folder with its ZenroNo.ini, on a folder of pictures.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// Taken when xUnit creates the instance, before the test changes them; folder is a new
        /// Picasa folder for each test.
        /// </summary>
        private readonly string cwd = Environment.CurrentDirectory;
        private readonly string path = Environment.GetEnvironmentVariable("PATH");
        private readonly string folder = TestData.PicasaFolder();

        private MainForm Start(string exifToolPath)
        {
            File.WriteAllText(Path.Combine(folder, Options.IniFilename),
                "<options>" +
                "<option Name=\"PicasaContactsFile\" Value=\"" + Path.Combine(folder, "contacts.xml") + "\"/>" +
                "<option Name=\"DefaultKeywordFile\" Value=\"" + Path.Combine(folder, "keywords.txt") + "\"/>" +
                "<option Name=\"ExifToolPath\" Value=\"" + exifToolPath + "\"/>" +
                "</options>");
            // Set before the form is created, so the ini just written is the one the program
            // finds.
            Environment.CurrentDirectory = folder;
            MainForm form = new MainForm(folder);
            form.Show();
            // Handles pending window messages so the form has finished loading before the test
            // looks at its controls.
            Application.DoEvents();
            return form;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = cwd;
            Environment.SetEnvironmentVariable("PATH", path);
        }

        private static void Menu(MainForm form, string name)
        {
            // Searches only the first level of drop-down items under each top menu, and clicks
            // every item with the name.
            foreach (ToolStripMenuItem menu in form.MainMenuStrip.Items)
            {
                foreach (ToolStripItem item in menu.DropDownItems)
                {
                    if (item.Name == name)
                        item.PerformClick();
                }
            }
        }

        private static string[] FaceNames(PicBox picBox)
        {
            return picBox.AllFaces.Select(f => f.Name).ToArray();
        }

        [Fact]
        public void StartedOnAFolderItShowsThePicturesAndTheirFaces()
        {
            using (MainForm form = Start(""))
            {
                ListBox pictures = TestData.Find<ListBox>(form, "lbPictures");
                // Pictures in sub-folders are listed too, by relative path; notes.txt is left out.
                Assert.Equal(new[] { "family.jpg", "other.jpg", Path.Combine("sub", "beach.jpg") }, pictures.Items.Cast<string>());
                pictures.SelectedIndex = 0;
                PicBox picBox = TestData.Find<PicBox>(form, "picBox");
                Assert.Equal(new[] { "Alice Smith", "Carol Jones" }, FaceNames(picBox));
                // The face box comes from .picasa.ini: the same X of 0.25 as in PicasaDataTests.
                Assert.Equal(0.25f, picBox.ExistingFaces[0].Box.X, 3);
                Assert.NotNull(picBox.Image);
                // The metadata box shows the picture's metadata in the normal XML form of
                // MDExtractor.
                Assert.Contains("<directory name=\"JPEG\">", TestData.Find<TextBox>(form, "tbMetadata").Text);
            }
        }

        [Fact]
        public void TagPicturesWritesTheFacesAndAMarkedFace()
        {
            using (MainForm form = Start(""))
            {
                TestData.Find<ListBox>(form, "lbPictures").SelectedIndex = 0;
                PicBox picBox = TestData.Find<PicBox>(form, "picBox");
                // Drags a 60x60 rectangle from (300,300) on the PicBox and names it Bob, so it
                // follows the two Picasa faces.
                TestData.Mark(picBox, new Rectangle(300, 300, 60, 60), "Bob");
                Assert.Equal(new[] { "Alice Smith", "Carol Jones", "Bob" }, FaceNames(picBox));

                Menu(form, "miTagPictures");
                XMP xmp = new XMP();
                xmp.LoadFile(Path.Combine(folder, "family.jpg"));
                // In the file the user face comes first, as in FileTaggerTests.
                Assert.Equal(new[] { "Bob", "Alice Smith", "Carol Jones" }, xmp.Faces.Select(f => f.Name));
                Assert.Contains("Family/Carol Jones", xmp.DC_Subject);
                // the picture shows them now as faces of its XMP; the marks are done
                Assert.Equal(new[] { "Alice Smith", "Carol Jones", "Bob", "Alice Smith", "Carol Jones" }, FaceNames(picBox));
                // Once written, Bob is no longer a pending user face.
                Assert.Empty(picBox.UserDefinedFaces);
                // FileTagger's messages end up in the tbLog box.
                Assert.Contains("Cmd: ", TestData.Find<TextBox>(form, "tbLog").Text);
            }
        }

        [Fact]
        public void WithNoExiftoolFoundTaggingLogsAnErrorAndChangesNothing()
        {
            byte[] before = File.ReadAllBytes(Path.Combine(folder, "family.jpg"));
            // PATH now holds only an empty folder, and the ini gives no exiftool path, so no
            // exiftool can be found and tagging must log an error.
            Environment.SetEnvironmentVariable("PATH", TestData.NewFolder());
            using (MainForm form = Start(""))
            {
                Menu(form, "miTagPictures");
                Assert.Contains("Error: Exiftool executable", TestData.Find<TextBox>(form, "tbLog").Text);
            }
            // Checked after the form is disposed: family.jpg is unchanged byte for byte.
            Assert.Equal(before, File.ReadAllBytes(Path.Combine(folder, "family.jpg")));
        }

        [Fact]
        public void TaggingSwitchesAndOptionsGoIntoTheIniFile()
        {
            // Here the ini gives the exiftool path directly.
            using (MainForm form = Start(TestData.Exiftool))
            {
                // These controls are named after option keys. Checking XmpRating and entering 3 as
                // PictureRating makes Tag Pictures write rating 3 into the pictures.
                TestData.Find<CheckBox>(form, Options.XmpRating).Checked = true;
                TestData.Find<TextBox>(form, Options.PictureRating).Text = "3";
                Menu(form, "miTagPictures");
                XMP xmp = new XMP();
                xmp.LoadFile(Path.Combine(folder, "other.jpg"));
                Assert.Equal(3, xmp.Rating);

                string keywords = Path.Combine(folder, "more.txt");
                // Set up before the menu click: once ShowDialog shows the OptionsForm, the timer
                // sets the keyword file and overlap there and presses OK.
                TestData.OnDialog<OptionsForm>(options =>
                {
                    options.DefaultKeywordFile = keywords;
                    options.FaceAreaOverlapPercent = "50";
                    TestData.Find<Button>(options, "btnOK").PerformClick();
                });
                Menu(form, "miOptions");
                Options saved = new Options();
                // Pressing OK has already written the ini, and the exiftool path given at Start is
                // kept.
                saved.ReadFromFile(Path.Combine(folder, Options.IniFilename));
                Assert.Equal(keywords, saved[Options.DefaultKeywordFile]);
                Assert.Equal("50", saved[Options.FaceAreaOverlapPercent]);
                Assert.Equal(TestData.Exiftool, saved[Options.ExifToolPath]);
                // Closing the form also stores the main window's switches; the ini then holds
                // XmpRating as "true" and PictureRating as "3".
                form.Close();
            }
            Options read = new Options();
            read.ReadFromFile(Path.Combine(folder, Options.IniFilename));
            Assert.Equal("true", read[Options.XmpRating]);
            Assert.Equal("3", read[Options.PictureRating]);
        }

        [Fact]
        public void KeywordsSaveWritesTheKeywordFileOfTheOptions()
        {
            using (MainForm form = Start(TestData.Exiftool))
            {
                HkwManagerControl control = TestData.Find<HkwManagerControl>(form, "hkwManagerControl");
                // Adds Eve under Family in the tree the control shows, then marks it changed.
                // miKeywordsSave must write it to the options' DefaultKeywordFile, keywords.txt
                // here, tab-indented.
                control.KeywordManager.RootNode.FindNode("Family").Add("Eve", HkwNodeType.Keyword);
                control.NeedSaving = true;
                Menu(form, "miKeywordsSave");
                Assert.False(control.NeedSaving);
                Assert.Contains("\t\tEve", File.ReadAllText(Path.Combine(folder, "keywords.txt")));
            }
        }

        [Fact]
        public void ShellMenuEntriesAreRegisteredAndRemoved()
        {
            // the host's part: every Windows has this key
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\Folder\shell").Close();
            // Set inside the dialog callback and asserted once the dialog has closed. enabled
            // starts false, so the test fails if the callback never ran.
            bool enabled = false, disabled = true;
            using (MainForm form = Start(TestData.Exiftool))
            {
                TestData.OnDialog<OptionsForm>(options =>
                {
                    TestData.Find<Button>(options, "btnShellMenuExtsEnable").PerformClick();
                    // Enabling must register the folder entry and the entries for jpegfile and
                    // SystemFileAssociations\image under the name ZenroNo.
                    enabled = FolderShellExtension.IsRegistered("ZenroNo") && FileShellExtension.IsRegistered("jpegfile", "ZenroNo")
                        && FileShellExtension.IsRegistered("SystemFileAssociations\\image", "ZenroNo");
                    TestData.Find<Button>(options, "btnShellMenuExtsDisable").PerformClick();
                    // Disabling must remove the folder and jpegfile entries again; Cancel then
                    // closes the dialog.
                    disabled = !FolderShellExtension.IsRegistered("ZenroNo") && !FileShellExtension.IsRegistered("jpegfile", "ZenroNo");
                    TestData.Find<Button>(options, "btnCancel").PerformClick();
                });
                Menu(form, "miOptions");
            }
            Assert.True(enabled);
            Assert.True(disabled);
        }
    }
}

/*
 * Runs the main window. It reads the options from the ini file, loads the contacts and the default
 * keyword file, and builds the tagging switches from the options. It lists the pictures of a
 * folder and shows the selected one. That view joins the Picasa faces, the XMP faces and the faces
 * the user marked. The tag command runs FileTagger on every listed picture, each with a
 * TaggingOptions built from the current options. The fields are shared state: `entries` is
 * index-aligned with the list box, `markedFaces` keeps unsaved marks per file, and `options` is
 * written back to the ini file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ObroTor.PicasaLib;


namespace ZenroNo
{
	/// <summary>
	/// The main window: the pictures of a folder, the picture with its faces, the keyword manager,
	/// the tagging switches, the metadata and the log.
	/// </summary>
	public partial class MainForm : Form
	{
		// the options that OptionsForm holds; the Tagging tab shows the others
		private static readonly string[] optionsFormNames = { Options.ExifToolPath, Options.PicasaContactsFile, Options.DefaultKeywordFile, Options.FaceAreaOverlapPercent };

		/// <summary>
		/// The generated tagging controls and the options dialog write straight into this object;
		/// its changes reach the ini file on OK in the options dialog or on closing.
		/// </summary>
		private Options options = new Options();
		private PicasaContactManager contactManager = new PicasaContactManager();
		/// <summary>
		/// Item i of lbPictures shows entry i, so SelectedEntry depends on OpenPath rebuilding both
		/// together.
		/// </summary>
		private List<PicasaIniEntry> entries = new List<PicasaIniEntry>();
		// the faces the user marked, for each picture
		private Dictionary<string, List<PicBoxFace>> markedFaces = new Dictionary<string, List<PicBoxFace>>();
		/// <summary>
		/// Holds the image last given to picBox, so it can be disposed once the next one replaces
		/// it.
		/// </summary>
		private Image pictureImage;

		public MainForm(string path)
		{
			InitializeComponent();

			// The options are read first because the contacts file and the default keyword file
			// below take their paths from them.
			options.ReadFromFile(Options.FindIniFile());
			contactManager.ReadContactsFile(options[Options.PicasaContactsFile]);

			HkwManager hkwManager = new HkwManager();
			if (!string.IsNullOrEmpty(options[Options.DefaultKeywordFile]))
			{
				hkwManager.LoadFile(options[Options.DefaultKeywordFile]);
			}
			hkwManagerControl.KeywordManager = hkwManager;
			hkwManagerControl.PicasaContactManager = contactManager;

			// FileTagger.Logging is a static event, so it holds a reference to this form for as
			// long as the handler stays subscribed.
			FileTagger.Logging += FileTagger_Logging;
			// This needs the options already read, because each control takes its initial value
			// from them.
			CreateTaggingControls();

			if (!string.IsNullOrEmpty(path))
			{
				OpenPath(path);
			}
		}

		private static string IniFilePath
		{
			get
			{
				string iniFile = Options.FindIniFile();
				// With no ini file found, a save goes to the user's Personal folder and creates
				// the file there.
				return iniFile != null ? iniFile : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Options.IniFilename);
			}
		}

		private void FileTagger_Logging(FileTagger.LoggerEventArg e)
		{
			tbLog.AppendText(string.Format("{0}: {1}{2}", e.Reason, e.Message, Environment.NewLine));
		}

		private void CreateTaggingControls()
		{
			foreach (string name in options.OptionNames)
			{
				// A copy per iteration, so each anonymous handler below writes to the option of
				// its own control.
				string optionName = name;
				// The options that OptionsForm edits get no control on the Tagging tab.
				if (Array.IndexOf(optionsFormNames, optionName) >= 0)
				{
					continue;
				}
				// The separators and the rating take free text, and every other option becomes a
				// true/false switch; for example "IptcKeywordFacePathSep" ends with "FacePathSep"
				// and gets a text box.
				if (optionName.EndsWith("FacePathSep") || optionName.Equals(Options.PictureRating))
				{
					Label label = new Label();
					label.AutoSize = true;
					label.Text = optionName;
					TextBox tb = new TextBox();
					tb.Name = optionName;
					tb.Text = options[optionName];
					// Each keystroke writes the option at once without checking it, so a rating
					// that is not a number ends up as -1 in TaggingOptionsFor.
					tb.TextChanged += delegate { options[optionName] = tb.Text; };
					flpTagging.Controls.Add(label);
					flpTagging.Controls.Add(tb);
				}
				else
				{
					CheckBox cb = new CheckBox();
					cb.AutoSize = true;
					cb.Name = optionName;
					cb.Text = optionName;
					cb.Checked = IsOn(optionName);
					// Switches are stored as the strings "true" and "false", the form IsOn reads.
					cb.CheckedChanged += delegate { options[optionName] = cb.Checked ? "true" : "false"; };
					flpTagging.Controls.Add(cb);
				}
			}
		}

		private bool IsOn(string optionName)
		{
			// Only the exact lowercase "true" counts as on; "True", an empty value or null give
			// false.
			return "true".Equals(options[optionName]);
		}

		private void OpenPath(string path)
		{
			entries = PicasaIniEntry.GetEntries(path, IsOn(Options.IncludeSubdirs));
			// The root is the folder itself, or the folder of the file when a file was given; the
			// list shows paths relative to it.
			string root = Path.GetFullPath(Directory.Exists(path) ? path : Path.GetDirectoryName(Path.GetFullPath(path)));

			lbPictures.BeginUpdate();
			lbPictures.Items.Clear();
			foreach (PicasaIniEntry entry in entries)
			{
				// For example, with root C:\pics and file C:\pics\2010\a.jpg the list shows
				// "2010\a.jpg".
				lbPictures.Items.Add(Path.GetFullPath(entry.Filename).Substring(root.Length).TrimStart(Path.DirectorySeparatorChar));
			}
			lbPictures.EndUpdate();
			// After Items.Clear nothing is selected, so this empties the picture view until the
			// user picks an item.
			ShowPicture();
		}

		private PicasaIniEntry SelectedEntry
		{
			get { return lbPictures.SelectedIndex >= 0 ? entries[lbPictures.SelectedIndex] : null; }
		}

		private List<PicBoxFace> MarkedFaces(string filename)
		{
			// The list is created on first request so that adds made through the returned list are
			// kept; ShowPicture therefore creates one for each picture viewed.
			if (!markedFaces.ContainsKey(filename))
			{
				markedFaces.Add(filename, new List<PicBoxFace>());
			}
			return markedFaces[filename];
		}

		private static Image LoadImage(string filename)
		{
			try
			{
				using (Image image = Image.FromFile(filename))
				{
					// Copying into a new Bitmap and disposing the loaded image releases the file,
					// which Image.FromFile otherwise keeps open.
					return new Bitmap(image);
				}
			}
			catch
			{
				// not a picture that can be shown
				return null;
			}
		}

		private void ShowPicture()
		{
			PicasaIniEntry entry = SelectedEntry;
			List<PicBoxFace> existing = new List<PicBoxFace>();
			List<PicBoxFace> marked = new List<PicBoxFace>();
			Image image = null;
			tbMetadata.Clear();

			if (entry != null)
			{
				foreach (PicasaFace face in entry.Faces)
				{
					PicasaContact contact = contactManager.ContactForFace(entry, face);
					// A Picasa face is named by its contact, or by its face id when there is no
					// contact or the contact has no name.
					string name = (contact != null && !string.IsNullOrEmpty(contact.Name)) ? contact.Name : face.Id;
					existing.Add(new PicBoxFace(new RectangleF(face.Box.X, face.Box.Y, face.Box.Width, face.Box.Height), name, false));
				}
				XMP xmp = new XMP();
				xmp.LoadFile(entry.Filename);
				// Faces stored in the file's XMP are added as well; like the Picasa faces, they
				// are not user-defined.
				foreach (XmpFace face in xmp.Faces)
				{
					existing.Add(new PicBoxFace(face.Rect, face.Name, false));
				}
				// This is the stored list itself, so faces added by picBox_userDefinedFaceAdded go
				// into it.
				marked = MarkedFaces(entry.Filename);
				image = LoadImage(entry.Filename);

				MDExtractor mdExtractor = new MDExtractor();
				mdExtractor.Load(entry.Filename);
				tbMetadata.Text = mdExtractor.AsXML;
			}

			List<PicBoxFace> allFaces = new List<PicBoxFace>(existing);
			allFaces.AddRange(marked);
			picBox.ExistingFaces = existing;
			// ToArray takes copies, so these arrays do not change when a face is later added to
			// the stored list.
			picBox.UserDefinedFaces = marked.ToArray();
			picBox.AllFaces = allFaces.ToArray();
			picBox.Image = image;
			// The old image is disposed only after picBox has been given the new one.
			if (pictureImage != null)
			{
				pictureImage.Dispose();
			}
			pictureImage = image;
		}

		private void lbPictures_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowPicture();
		}

		private void picBox_userDefinedFaceAdded(PicBoxFace face)
		{
			// With no picture selected, a marked face is not kept.
			if (SelectedEntry != null)
			{
				MarkedFaces(SelectedEntry.Filename).Add(face);
			}
		}

		private void picBox_FaceEnter(object sender, EventArgs e)
		{
			picBox.SelectedFaces = picBox.AllFaces;
		}

		private void picBox_FaceLeave(object sender, EventArgs e)
		{
			picBox.SelectedFaces = null;
		}

		/// <summary>
		/// The exiftool to run: "&lt;internal&gt;" is the built-in one (where there is one), "" the first in PATH.
		/// </summary>
		private string ExiftoolExePath()
		{
			string exiftool = options[Options.ExifToolPath];
			// "<internal>" unpacks the bundled exiftool if there is one; otherwise the value
			// becomes empty and the PATH search below runs.
			if ("<internal>".Equals(exiftool))
			{
				exiftool = string.IsNullOrEmpty(InternalResources.ExifToolVersion()) ? string.Empty : InternalResources.UnpackExiftoolExe();
			}
			if (string.IsNullOrEmpty(exiftool))
			{
				// The first PATH folder that holds "exiftool" or "exiftool.exe" wins; empty PATH
				// entries are skipped.
				foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
				{
					foreach (string name in new string[] { "exiftool", "exiftool.exe" })
					{
						if (dir.Length > 0 && File.Exists(Path.Combine(dir, name)))
						{
							return Path.Combine(dir, name);
						}
					}
				}
			}
			// A configured path is returned without checking that it exists; if the PATH search
			// found nothing, this is empty.
			return exiftool;
		}

		private TaggingOptions TaggingOptionsFor(PicasaIniEntry entry, string exiftoolExePath, string exiftoolConfigFile)
		{
			TaggingOptions tagOpts = new TaggingOptions();
			tagOpts.ExiftoolExePath = exiftoolExePath;
			tagOpts.ExiftoolConfigFile = exiftoolConfigFile;
			tagOpts.KeywordManager = hkwManagerControl.KeywordManager;
			tagOpts.IncludeSubdirs = IsOn(Options.IncludeSubdirs);
			// A value that does not parse leaves 0 here, because TryParse sets its out argument to
			// 0 on failure.
			int.TryParse(options[Options.FaceAreaOverlapPercent], out tagOpts.FaceAreaOverlapPercent);

			int rating;
			// For example, rating "3" gives 3 to each rating kind whose switch is on and -1 to the
			// rest; rating "x" gives -1 to all three.
			if (!int.TryParse(options[Options.PictureRating], out rating))
			{
				rating = -1;
			}
			tagOpts.ExifRating = IsOn(Options.ExifRating) ? rating : -1;
			tagOpts.IptcRating = IsOn(Options.IptcRating) ? rating : -1;
			tagOpts.XmpRating = IsOn(Options.XmpRating) ? rating : -1;

			tagOpts.XmpFaceDeleteAll = IsOn(Options.XmpMpDeleteAll);
			tagOpts.XmpFaceDeleteFace = IsOn(Options.XmpMpDeleteFace);
			tagOpts.XmpFaceDeleteObroTorPicasa = IsOn(Options.XmpMpDeleteObroTorPicasa);
			tagOpts.XmpFaceDeleteObroTorFaceInfo = IsOn(Options.XmpMpDeleteObroTorFaceInfo);
			tagOpts.XmpFaceAddFace = IsOn(Options.XmpMpAddFace);
			tagOpts.XmpFaceAddObroTorPicasa = IsOn(Options.XmpMpAddObroTorPicasa);
			tagOpts.XmpFaceAddObroTorFaceInfo = IsOn(Options.XmpMpAddObroTorFaceInfo);

			tagOpts.IptcKeywordDeleteAll = IsOn(Options.IptcKeywordDeleteAll);
			tagOpts.IptcKeywordDeleteFace = IsOn(Options.IptcKeywordDeleteFace);
			tagOpts.IptcKeywordAddFace = IsOn(Options.IptcKeywordAddFace);
			tagOpts.IptcKeywordAddFacePath = IsOn(Options.IptcKeywordAddFacePath);
			tagOpts.IptcKeywordAddFaceCloud = IsOn(Options.IptcKeywordAddFaceCloud);
			tagOpts.IptcKeywordPathSep = options[Options.IptcKeywordFacePathSep];

			tagOpts.XmpSubjectDeleteAll = IsOn(Options.XmpSubjectDeleteAll);
			tagOpts.XmpSubjectDeleteFace = IsOn(Options.XmpSubjectDeleteFace);
			tagOpts.XmpSubjectAddFace = IsOn(Options.XmpSubjectAddFace);
			tagOpts.XmpSubjectAddFacePath = IsOn(Options.XmpSubjectAddFacePath);
			tagOpts.XmpSubjectAddFaceCloud = IsOn(Options.XmpSubjectAddFaceCloud);
			tagOpts.XmpSubjectPathSep = options[Options.XmpSubjectFacePathSep];

			tagOpts.XmpLrSubjectDeleteAll = IsOn(Options.XmpLrSubjectDeleteAll);
			tagOpts.XmpLrSubjectDeleteFace = IsOn(Options.XmpLrSubjectDeleteFace);
			tagOpts.XmpLrSubjectAddFace = IsOn(Options.XmpLrSubjectAddFace);
			tagOpts.XmpLrSubjectAddFacePath = IsOn(Options.XmpLrSubjectAddFacePath);
			tagOpts.XmpLrSubjectAddFaceCloud = IsOn(Options.XmpLrSubjectAddFaceCloud);
			tagOpts.XmpLrSubjectPathSep = options[Options.XmpLrSubjectFacePathSep];

			// With no per-extension options for this file type, these settings keep
			// TaggingOptions' own values.
			OptionsForFile fileOptions = options.FileOptionsForExtension(Path.GetExtension(entry.Filename));
			if (fileOptions != null)
			{
				tagOpts.UseXmpSidecarFile = fileOptions.UseXmpSidecar;
				tagOpts.IgnoreFilesMissingXMP = fileOptions.IgnoreFilesMissingXMP;
				tagOpts.CreateBackups = fileOptions.CreateBackupFile;
				tagOpts.UpdateFileModificationTime = fileOptions.UpdateFileModTime;
				tagOpts.CopyExifGPSToXMP = fileOptions.CopyExifGpsToXmp;
				tagOpts.IgnoreMinorErrors = fileOptions.IgnoreMinorErrors;
				tagOpts.IptcUseUTF8 = fileOptions.IptcUseUTF8;
			}

			List<TaggingFace> userFaces = new List<TaggingFace>();
			// The user's marks for this picture are passed on with the coordinates PicBoxFace
			// holds.
			foreach (PicBoxFace face in MarkedFaces(entry.Filename))
			{
				userFaces.Add(new TaggingFace(face.Name, face.Box.X, face.Box.Y, face.Box.Width, face.Box.Height));
			}
			tagOpts.UserDefinedFaces = userFaces.ToArray();
			return tagOpts;
		}

		private void miTagPictures_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			// The exiftool path and config file are resolved once for the whole run, not per
			// picture.
			string exiftoolExePath = ExiftoolExePath();
			string exiftoolConfigFile = InternalResources.UnpackExiftoolConfig();
			foreach (PicasaIniEntry entry in entries)
			{
				// If tagging a picture fails, its marked faces are kept and go out again on the
				// next run.
				if (FileTagger.ExecuteFileTagging(entry, contactManager, TaggingOptionsFor(entry, exiftoolExePath, exiftoolConfigFile)))
				{
					// the marked faces are in the picture now
					markedFaces.Remove(entry.Filename);
				}
			}
			Cursor = Cursors.Default;
			// The picture is redrawn so that faces now written to the file show as existing faces.
			ShowPicture();
		}

		private void miOpenFolder_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					OpenPath(dialog.SelectedPath);
				}
			}
		}

		private void miExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private string AskKeywordFile(FileDialog dialog)
		{
			// The caller passes a new dialog each time, and this method disposes it.
			using (dialog)
			{
				dialog.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
				return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
			}
		}

		private void miKeywordsOpen_Click(object sender, EventArgs e)
		{
			string filename = AskKeywordFile(new OpenFileDialog());
			HkwManager hkwManager = new HkwManager();
			// The new manager replaces the current one only if the file loaded; otherwise the
			// current keywords stay.
			if (filename != null && hkwManager.LoadFile(filename))
			{
				hkwManagerControl.KeywordManager = hkwManager;
			}
		}

		private void miKeywordsMerge_Click(object sender, EventArgs e)
		{
			string filename = AskKeywordFile(new OpenFileDialog());
			if (filename != null && hkwManagerControl.KeywordManager.LoadFile(filename, true))
			{
				// show the merged tree
				hkwManagerControl.KeywordManager = hkwManagerControl.KeywordManager;
				// The merge changed the keywords only in memory, so the control is marked as
				// having unsaved changes.
				hkwManagerControl.NeedSaving = true;
			}
		}

		private void miKeywordsSave_Click(object sender, EventArgs e)
		{
			// A keyword set that has no file yet goes through Save As.
			if (string.IsNullOrEmpty(hkwManagerControl.KeywordManager.Filename))
			{
				miKeywordsSaveAs_Click(sender, e);
			}
			else if (hkwManagerControl.KeywordManager.Save())
			{
				hkwManagerControl.NeedSaving = false;
			}
		}

		private void miKeywordsSaveAs_Click(object sender, EventArgs e)
		{
			string filename = AskKeywordFile(new SaveFileDialog());
			if (filename != null && hkwManagerControl.KeywordManager.SaveAs(filename))
			{
				// The control is told of the new file name once SaveAs has succeeded.
				hkwManagerControl.FilenameChanged();
				hkwManagerControl.NeedSaving = false;
			}
		}

		private void miOptions_Click(object sender, EventArgs e)
		{
			using (OptionsForm form = new OptionsForm())
			{
				form.ExifToolPath = options[Options.ExifToolPath];
				form.PicasaContactsPath = options[Options.PicasaContactsFile];
				form.DefaultKeywordFile = options[Options.DefaultKeywordFile];
				form.FaceAreaOverlapPercent = options[Options.FaceAreaOverlapPercent];
				form.FileOptions = options.OptionsForFile;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					options[Options.ExifToolPath] = form.ExifToolPath;
					options[Options.PicasaContactsFile] = form.PicasaContactsPath;
					options[Options.DefaultKeywordFile] = form.DefaultKeywordFile;
					options[Options.FaceAreaOverlapPercent] = form.FaceAreaOverlapPercent;
					options.OptionsForFile = form.FileOptions;
					// On OK the changes go to the ini file at once, not only at closing.
					options.WriteToFile(IniFilePath);

					// The contacts file is read again because its path may have changed, and the
					// manager is handed to the keyword control again.
					contactManager.ReadContactsFile(options[Options.PicasaContactsFile]);
					hkwManagerControl.PicasaContactManager = contactManager;
				}
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The ini file is written on closing only if some option changed since the last write.
			if (options.NeedSaving)
			{
				options.WriteToFile(IniFilePath);
			}
		}
	}
}

/*
 * Edits the application's settings in a modal dialog: the caller sets the public properties, shows
 * the form, and reads the properties back after an OK result. The ExifTool and contacts choices
 * are stored as single strings, where special values stand for the internal copy, the search path
 * or the default file. UpdateEnabled keeps the radio buttons, path boxes and Explorer menu buttons
 * consistent with each other and with the registry. On the File options tab, each list item's Tag
 * holds an OptionsForFile entry. Selecting items merges their flags into tri-state checkboxes,
 * toggling a checkbox writes that flag to every selected entry, and ignoreCheckedChanged keeps the
 * first direction from triggering the second.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text;

using ObroTor.PicasaLib;


namespace ZenroNo
{
	public partial class OptionsForm : Form
	{
		/// <summary>
		/// Version of the bundled exiftool, or null or empty when none is available; it decides
		/// whether the internal option can be chosen.
		/// </summary>
		private string exiftoolVersion;
		/// <summary>
		/// The three file dialogs are created on first use and then reused, so each one starts in
		/// the folder it last used while this form exists.
		/// </summary>
		private OpenFileDialog ofdExifTool;
		private OpenFileDialog ofdContactsFile;
		private OpenFileDialog ofdKeywordFile;
		/// <summary>
		/// Working copy of the per-file-type entries; list items point at these entries through
		/// their Tag, and FileOptions returns them.
		/// </summary>
		private List<OptionsForFile> fileOptionsList = new List<OptionsForFile>();

		public OptionsForm()
		{
			InitializeComponent();

			exiftoolVersion = InternalResources.ExifToolVersion();
			lbExifToolUseInternalVersion.Text = string.Format("(Version: {0})", (string.IsNullOrEmpty(exiftoolVersion) ? "Not available" : exiftoolVersion));
			
			// Custom sorter so the default entry is always listed first, whatever the entry names
			// are.
			lvFileExt.ListViewItemSorter = new OptionsItemSorter();
			// The checkboxes only mean something while list items are selected, so the panel
			// starts disabled until the selection handler turns it on.
			panelOptions.Enabled = false;
			UpdateEnabled();
		}

		/// <summary>
		/// Encodes the exiftool choice as one string: a real path for the manual choice,
		/// "&lt;internal&gt;" for the bundled copy, and an empty string for the search path.
		/// </summary>
		public string ExifToolPath
		{
		    get
		    {
			    if (rbExifToolManual.Checked)
			    {
				    return tbExifToolPath.Text;
			    }
			    else if (rbExifToolUseInternal.Checked)
			    {
			        return "<internal>";
			    }
			    else
			    {
				    // Also reached when no radio button is checked, for example after
				    // UpdateEnabled unchecks an unavailable internal option; that case reads as
				    // the search-path choice.
				    return string.Empty;
			    }
		    }
		    set
		    {
		        if (value.Equals("<internal>"))
		        {
		            // A saved "<internal>" choice falls back to the search path when no bundled
		            // version was found, because the internal radio button is disabled then.
		            if (string.IsNullOrEmpty(exiftoolVersion))
		            {
		                rbExifToolSearchPath.Checked = true;
		            }
		            else
		            {
		                rbExifToolUseInternal.Checked = true;
		            }
		        }
		        else if (value.Equals(string.Empty))
		        {
		            rbExifToolSearchPath.Checked = true;
		        }
		        else
		        {
		            rbExifToolManual.Checked = true;
		            tbExifToolPath.Text = value;
		        }
		    }
		}

		/// <summary>
		/// An empty string means the default Picasa contacts file; any other text means the manual
		/// path is chosen.
		/// </summary>
		public string PicasaContactsPath
		{
			get
			{
				if (rbContactsPathManual.Checked)
				{
					return tbContactsPath.Text;
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
				// An empty value unchecks the manual option, but the text box is still overwritten
				// with it.
				rbContactsPathManual.Checked = !value.Equals(string.Empty);
				tbContactsPath.Text = value;
			}
		}

        public string DefaultKeywordFile
        {
            get
            {
                return tbDefaultKeywordFile.Text;
            }
            set
            {
                tbDefaultKeywordFile.Text = value;
            }
        }

        public string FaceAreaOverlapPercent
        {
            get
            {
                // Returns the decimal control value as text, e.g. "80"; the setter parses it back
                // as an integer.
                return nudFaceAreaOverlapPercent.Value.ToString();
            }
            set
            {
                int val;
                if (!Int32.TryParse(value, out val))
                {
                    // Text that is not an integer, such as "" or "abc", becomes 100.
                    val = 100;
                }
                // The designer leaves this control at its default 0 to 100 range, so a parsed
                // number outside that range is not accepted by Value.
                nudFaceAreaOverlapPercent.Value = val;
            }
        }

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Shared by the ExifTool and contacts radio buttons, so any change of choice refreshes
		/// which path boxes and browse buttons are usable.
		/// </summary>
		private void rb_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnabled();
		}

		private void btnSearchExifTool_Click(object sender, EventArgs e)
		{
			if (ofdExifTool == null)
			{
				ofdExifTool = new OpenFileDialog();
				ofdExifTool.AddExtension = true;
				ofdExifTool.CheckFileExists = true;
				ofdExifTool.CheckPathExists = true;
				ofdExifTool.DefaultExt = "exe";
				ofdExifTool.Filter = "Executables (*.exe)|*.exe|All files (*.*)|*.*";
				ofdExifTool.FilterIndex = 0;
				ofdExifTool.Multiselect = false;
				ofdExifTool.RestoreDirectory = true;
				ofdExifTool.InitialDirectory = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";	// the virtual "My Computer" folder, which has no path
			}

			DialogResult dr = ofdExifTool.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				tbExifToolPath.Text = ofdExifTool.FileName;
			}
		}

		private void btnSearchContactsFile_Click(object sender, EventArgs e)
		{
			if (ofdContactsFile == null)
			{
				ofdContactsFile = new OpenFileDialog();
				ofdContactsFile.AddExtension = true;
				ofdContactsFile.CheckFileExists = true;
				ofdContactsFile.CheckPathExists = true;
				ofdContactsFile.DefaultExt = "xml";
				ofdContactsFile.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
				ofdContactsFile.FilterIndex = 0;
				ofdContactsFile.Multiselect = false;
				ofdContactsFile.RestoreDirectory = true;
				// MyComputer has no file-system path, so GetFolderPath returns an empty string
				// here and the dialog chooses its own starting folder.
				ofdContactsFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
			}

			DialogResult dr = ofdContactsFile.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				tbContactsPath.Text = ofdContactsFile.FileName;
			}

		}

		private void btnSearchDefaultKeywordFile_Click(object sender, EventArgs e)
		{
			if (ofdKeywordFile == null)
			{
				ofdKeywordFile = new OpenFileDialog();
				ofdKeywordFile.AddExtension = true;
				ofdKeywordFile.CheckFileExists = true;
				ofdKeywordFile.CheckPathExists = true;
				ofdKeywordFile.DefaultExt = "txt";
				ofdKeywordFile.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
				ofdKeywordFile.FilterIndex = 0;
				ofdKeywordFile.Multiselect = false;
				ofdKeywordFile.RestoreDirectory = true;
				ofdKeywordFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			DialogResult dr = ofdKeywordFile.ShowDialog(this);
			if (dr == DialogResult.OK)
			{
				tbDefaultKeywordFile.Text = ofdKeywordFile.FileName;
			}

		}

		/// <summary>
		/// Recomputes control states from the current radio buttons and the registry. It is called
		/// at construction, on every radio change and after each register or unregister.
		/// </summary>
		private void UpdateEnabled()
		{
			bool folderEntry = FolderShellExtension.IsRegistered("ZenroNo");
			bool fileEntry = FileShellExtension.IsRegistered("jpegfile", "ZenroNo");
			// The menu counts as enabled only if both the folder entry and the jpegfile entry
			// exist; the SystemFileAssociations image entry is not checked here.
			bool regExplorerEntry = folderEntry && fileEntry;
				btnShellMenuExtsEnable.Enabled = !regExplorerEntry;
				btnShellMenuExtsDisable.Enabled = regExplorerEntry;
			if (regExplorerEntry)
			{
				lbShellMenuExtensionsStatus.Text = "Windows Explorer context menu entries for ZenroNo are enabled.";
				lbShellMenuExtensionsStatus.ForeColor = System.Drawing.Color.Green;
			}
			else
			{
				lbShellMenuExtensionsStatus.Text = "Windows Explorer context menu entries for ZenroNo are disabled.";
				lbShellMenuExtensionsStatus.ForeColor = System.Drawing.Color.Red;
			}

			// With no bundled exiftool, the internal option is unchecked and disabled. Unchecking
			// does not select another radio button, so ExifToolPath then returns the empty string.
			if (string.IsNullOrEmpty(exiftoolVersion))
			{
                if (rbExifToolUseInternal.Checked)
                {
                    rbExifToolUseInternal.Enabled = true;
                    rbExifToolUseInternal.Checked = false;
                }
			    rbExifToolUseInternal.Enabled = false;
			}

			// The radio checks below run in order, and the one checked button in each group
			// decides whether its path box and browse button are enabled.
			if (rbExifToolUseInternal.Checked)
			{
				tbExifToolPath.Enabled = false;
				btnSearchExifTool.Enabled = false;
			}

			if (rbExifToolSearchPath.Checked)
			{
				tbExifToolPath.Enabled = false;
				btnSearchExifTool.Enabled = false;
			}

			if (rbExifToolManual.Checked)
			{
				tbExifToolPath.Enabled = true;
				btnSearchExifTool.Enabled = true;
			}

			if (rbContactsPathDefault.Checked)
			{
				tbContactsPath.Enabled = false;
				btnSearchContactsFile.Enabled = false;
			}

			if (rbContactsPathManual.Checked)
			{
				tbContactsPath.Enabled = true;
				btnSearchContactsFile.Enabled = true;
			}
		}

		private void btnShellMenuExtsEnable_Click(object sender, EventArgs e)
		{
			string exePath = Application.ExecutablePath;
			// Both commands quote the executable path and the argument placeholder so that paths
			// with spaces stay a single argument.
			FolderShellExtension.Register("ZenroNo", "ZenroNo", "\"" + exePath + "\" \"%1\"");
			FileShellExtension.Register("jpegfile", "ZenroNo", "ZenroNo", "\"" + exePath + "\" \"%L\"");
			FileShellExtension.Register("SystemFileAssociations\\image", "ZenroNo", "ZenroNo", "\"" + exePath + "\" \"%L\"");
			// Refreshes the buttons and the status label from the registry instead of assuming the
			// registration worked.
			UpdateEnabled();
		}

		private void btnShellMenuExtsDisable_Click(object sender, EventArgs e)
		{
			FolderShellExtension.Unregister("ZenroNo");
			FileShellExtension.Unregister("jpegfile", "ZenroNo");
			FileShellExtension.Unregister("SystemFileAssociations\\image", "ZenroNo");
			UpdateEnabled();
		}

		public OptionsForFile[] FileOptions
		{
			get
			{
				return fileOptionsList.ToArray();
			}
			set
			{
				// Copies the array into a new list, then rebuilds the list view with one item per
				// entry. Each item's Name is the entry name, so ContainsKey can find items by name
				// later.
				fileOptionsList = new List<OptionsForFile>(value);
				lvFileExt.BeginUpdate();
				lvFileExt.Items.Clear();
				foreach (OptionsForFile ofe in fileOptionsList)
				{
					string fullName = FeToString(ofe.name, ofe.extensions);
					ListViewItem lvi = new ListViewItem(fullName);
					lvi.Name = ofe.name;
					lvi.Tag = ofe;
					lvFileExt.Items.Add(lvi);
				}
				lvFileExt.EndUpdate();
			}
		}

        /// <summary>
        /// Merges one entry's flag into a checkbox. With init, the box first takes the flag
        /// directly. After that, a disagreeing flag turns it Indeterminate and it stays that way.
        /// Example: true then false then true gives Checked, Indeterminate, Indeterminate.
        /// </summary>
        void CbCheckState(bool init, CheckBox cb, bool enable)
        {
            if (init)
            {
                cb.CheckState = enable ? CheckState.Checked : CheckState.Unchecked;
            }
            if (enable)
            {
                cb.CheckState = cb.CheckState != CheckState.Checked ? CheckState.Indeterminate : CheckState.Checked;
            }
            else
            {
                cb.CheckState = cb.CheckState != CheckState.Unchecked ? CheckState.Indeterminate : CheckState.Unchecked;
            }
        }

		private void lvFileExt_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListView lv = (ListView)sender;
			if (lv.SelectedItems.Count == 0)
			{
				// With nothing selected, every checkbox is cleared and the panel is disabled. The
				// CheckedChanged events fired by this loop change nothing, because the write-back
				// handler loops over an empty selection.
				if (panelOptions.Enabled == true)
				{
					foreach (Control ctrl in panelOptions.Controls)
					{
						if (ctrl.GetType() == typeof(CheckBox))
							((CheckBox)ctrl).Checked = false;
					}
					panelOptions.Enabled = false;
				}
				return;
			}
			if (panelOptions.Enabled == false)
			{
				panelOptions.Enabled = true;
			}
			
			// init makes the first selected item set the checkboxes; each later item can only turn
			// a box Indeterminate.
			bool init = true;
			// Blocks AllCheckboxes_CheckedChanged while the merged state is shown, so displaying a
			// mixed selection does not overwrite the selected entries' flags.
			ignoreCheckedChanged = true;
            foreach (ListViewItem lvi in lvFileExt.SelectedItems)
			{
				OptionsForFile ofe = (OptionsForFile)lvi.Tag;
                CbCheckState(init, cbUseXmpSidecar, ofe.UseXmpSidecar);
                CbCheckState(init, cbIgnoreFilesMissingXMP, ofe.IgnoreFilesMissingXMP);
                CbCheckState(init, cbUpdateModTime, ofe.UpdateFileModTime);
                CbCheckState(init, cbCreateBackupFile, ofe.CreateBackupFile);
                CbCheckState(init, cbCopyExifGpsToXmp, ofe.CopyExifGpsToXmp);
                CbCheckState(init, cbExifToolIgnoreMinorErrors, ofe.IgnoreMinorErrors);
                CbCheckState(init, cbIptcUseUTF8, ofe.IptcUseUTF8);
				init = false;
			}
			ignoreCheckedChanged = false;
		}

		/// <summary>
		/// Builds the list label from a name and its extensions, e.g. "Raw" and {"cr2", " nef"}
		/// gives "Raw (*.cr2, *.nef)". An entry with no extensions is shown as "DEFAULT (*.*)".
		/// </summary>
		private string FeToString(string name, string[] extensions)
		{
		    if (extensions.Length == 0)
		    {
		        return "DEFAULT (*.*)";
		    }
		    else
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("{0} (", name);
                bool first = true;
                foreach (string ext in extensions)
                {
                    sb.AppendFormat("{0}*.{1}", first ? "" : ", ", ext.Trim());
                    first = false;
                }
                sb.Append(")");
                return sb.ToString();
            }
		}

		private void btnAddFileExt_Click(object sender, EventArgs e)
		{
		    using (FileOptionForm frm = new FileOptionForm())
		    {
		        frm.EntryName = string.Empty;
		        frm.Extensions = new string[] {};
		        // The entry is kept only if the dialog returns OK with a non-empty name and at
		        // least one extension, so an empty extension list (the default label) cannot be
		        // created here.
		        if ((frm.ShowDialog(this) == DialogResult.OK) &&
		            !string.IsNullOrEmpty(frm.EntryName) &&
		            frm.Extensions.Length > 0)
		        {
                    string fullName = FeToString(frm.EntryName, frm.Extensions);
                    ListViewItem lvi = new ListViewItem(fullName);
                    lvi.Name = frm.EntryName;
                    lvi.Tag = new OptionsForFile(frm.EntryName, frm.Extensions);
                    fileOptionsList.Add((OptionsForFile)lvi.Tag);
                    lvFileExt.Items.Add(lvi);
		        }
		    }
		}

        private void lvFileExt_ItemActivate(object sender, EventArgs e)
        {
            ListView lv = (ListView)sender;

            // Editing works on exactly one selected item, and the default entry cannot be edited.
            if (lv.SelectedItems.Count != 1) return;
			
		    ListViewItem lvi = lv.SelectedItems[0];
            OptionsForFile ofeOld = (OptionsForFile)lvi.Tag;
            if (ofeOld.IsDefault) return;

            using (FileOptionForm frm = new FileOptionForm())
            {
                frm.EntryName = ofeOld.name;
                frm.Extensions = ofeOld.extensions;
                if ((frm.ShowDialog(this) == DialogResult.OK) &&
                    !string.IsNullOrEmpty(frm.EntryName) &&
                    frm.Extensions.Length > 0)
                {
                    string fullName = FeToString(frm.EntryName, frm.Extensions);
                    // A rename is dropped if another item already uses the new name; ContainsKey
                    // compares item Names without regard to case. Keeping the same name is
                    // allowed.
                    if (!frm.EntryName.Equals(ofeOld.name) && lv.Items.ContainsKey(frm.EntryName))
                    {
                        return;
                    }
                    // The entry is updated in place through the item's Tag, and the item's Text
                    // and Name are refreshed to match.
                    ofeOld.name = frm.EntryName;
                    ofeOld.extensions = frm.Extensions;
                    lvi.Text = fullName;
                    lvi.Name = frm.EntryName;
                }
            }
        }

        // disable event handling if checkboxes are updated by control
        private bool ignoreCheckedChanged = false;

        /// <summary>
        /// Writes the sender checkbox's state to that one flag on every selected entry. An
        /// Indeterminate state is skipped, so a mixed flag stays as it is in each entry.
        /// </summary>
        private void AllCheckboxes_CheckedChanged(object sender, EventArgs e)
        {
            if (ignoreCheckedChanged) return;

            foreach (ListViewItem lvi in lvFileExt.SelectedItems)
            {
                if (sender == cbUseXmpSidecar && cbUseXmpSidecar.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile) lvi.Tag).UseXmpSidecar = (cbUseXmpSidecar.CheckState == CheckState.Checked);
                }
                if (sender == cbIgnoreFilesMissingXMP && cbIgnoreFilesMissingXMP.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).IgnoreFilesMissingXMP = (cbIgnoreFilesMissingXMP.CheckState == CheckState.Checked);
                }
                if (sender == cbUpdateModTime && cbUpdateModTime.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).UpdateFileModTime = (cbUpdateModTime.CheckState == CheckState.Checked);
                }
                if (sender == cbCreateBackupFile && cbCreateBackupFile.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).CreateBackupFile = (cbCreateBackupFile.CheckState == CheckState.Checked);
                }
                if (sender == cbCopyExifGpsToXmp && cbCopyExifGpsToXmp.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).CopyExifGpsToXmp = (cbCopyExifGpsToXmp.CheckState == CheckState.Checked);
                }
                if (sender == cbExifToolIgnoreMinorErrors && cbExifToolIgnoreMinorErrors.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).IgnoreMinorErrors = (cbExifToolIgnoreMinorErrors.CheckState == CheckState.Checked);
                }
                if (sender == cbIptcUseUTF8 && cbIptcUseUTF8.CheckState != CheckState.Indeterminate)
                {
                    ((OptionsForFile)lvi.Tag).IptcUseUTF8 = (cbIptcUseUTF8.CheckState == CheckState.Checked);
                }
            }
        }

        private void lvFileExt_KeyDown(object sender, KeyEventArgs e)
        {
			ListView lv = (ListView)sender;
            // Delete removes the selected entries from both the list view and fileOptionsList, but
            // skips the default entry so it always remains.
            if (e.KeyCode == Keys.Delete)
            {
                lv.BeginUpdate();
                foreach (ListViewItem lvi in lv.SelectedItems)
                {
                    OptionsForFile ofe = (OptionsForFile)lvi.Tag;
                    if (ofe.IsDefault) continue;
                    fileOptionsList.Remove(ofe);
                    lv.Items.Remove(lvi);
                }
                lv.EndUpdate();
            }
            else if (e.KeyCode == Keys.A && e.Control == true)
            {
                lv.BeginUpdate();
                foreach (ListViewItem lvi in lv.Items)
                {
                    lvi.Selected = true;
                }
                lv.EndUpdate();
            }
        }

        /// <summary>
        /// Orders list items by their Tag entries: the default entry sorts before all others, and
        /// the rest sort by name with culture-aware string comparison.
        /// </summary>
        private class OptionsItemSorter : IComparer
        {
            public int Compare(object x, object y)
            {
                OptionsForFile xx = (OptionsForFile)((ListViewItem)x).Tag;
                OptionsForFile yy = (OptionsForFile)((ListViewItem)y).Tag;
                if (xx.IsDefault && !yy.IsDefault) return -1;
                if (!xx.IsDefault && yy.IsDefault) return 1;
                // Two default entries are treated as equal instead of being compared by name.
                if (xx.IsDefault && yy.IsDefault) return 0;
                return xx.name.CompareTo(yy.name);
            }
        }
	}
}

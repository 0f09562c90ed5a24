using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenroNo
{
	/// <summary>
	/// Edits the name and the file extensions of a file-type entry of the options.
	/// </summary>
	public partial class FileOptionForm : Form
	{
		public FileOptionForm()
		{
			InitializeComponent();
		}

		public string EntryName
		{
			get
			{
				// Only reading trims; the setter stores the text as given.
				return tbEntryName.Text.Trim();
			}
			set
			{
				tbEntryName.Text = value;
			}
		}

		/// <summary>
		/// The extensions, edited as one text ("jpg, jpeg"): split at ',' ';' and blanks, without a leading '.'
		/// </summary>
		public string[] Extensions
		{
			get
			{
				List<string> extensions = new List<string>();
				// Example: "jpg, .jpeg;; png" gives jpg, jpeg, png. Duplicates are kept, and an
				// empty text gives an empty array.
				foreach (string s in tbExtensions.Text.Split(new char[] { ',', ';', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
				{
					// Entries made only of dots, such as "..", end up empty and are dropped.
					string ext = s.Trim().TrimStart('.');
					if (ext.Length > 0)
					{
						extensions.Add(ext);
					}
				}
				return extensions.ToArray();
			}
			set
			{
				tbExtensions.Text = string.Join(", ", value);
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
	}
}

using System;
using System.Windows.Forms;

namespace ZenroNo {
	/// <summary>
	/// The small box beside a marked rectangle in which the user names the face.
	/// PicBox keeps one instance and shows it again, so it only hides itself.
	/// </summary>
	public partial class FaceUserForm : Form {

		public event FaceUserFormAcceptEvent acceptEvent;

		public event FaceUserFormCancelEvent cancelEvent;

		public FaceUserForm ( ) {
			InitializeComponent ( );
		}

		public string PersonName {
			get { return tbPersonName.Text; }
			set { tbPersonName.Text = value; }
		}

		/// <summary>
		/// The buttons never hide the form themselves, so any hiding after OK or Cancel is left to
		/// the subscriber.
		/// </summary>
		private void btnOK_Click ( object sender, EventArgs e ) {
			if ( acceptEvent != null ) {
				acceptEvent ( );
			}
		}

		private void btnCancel_Click ( object sender, EventArgs e ) {
			if ( cancelEvent != null ) {
				cancelEvent ( );
			}
		}

		// Closing the window counts as Cancel and only hides it
		private void FaceUserForm_FormClosing ( object sender, FormClosingEventArgs e ) {
			// Only a user close is intercepted. Closes from code or at Windows shutdown go
			// through, so the kept instance can still be disposed.
			if ( e.CloseReason == CloseReason.UserClosing ) {
				e.Cancel = true;
				btnCancel_Click ( sender, e );
				Hide ( );
			}
		}
	}
}

using System.Drawing;

namespace ZenroNo {
	/// <summary>
	/// A face shown by PicBox: its name and its rectangle, normalized 0..1 to the picture.
	/// </summary>
	public class PicBoxFace {
		private RectangleF box;
		private string name;
		private bool userDefined;

		/// <summary>
		/// The box and name are kept exactly as passed; nothing here checks that the box lies
		/// within 0..1 or that name is set.
		/// </summary>
		public PicBoxFace ( RectangleF box, string name, bool userDefined ) {
			this.box = box;
			this.name = name;
			this.userDefined = userDefined;
		}

		public RectangleF Box {
			get { return box; }
		}

		public string Name {
			get { return name; }
		}

		// True for a face that the user marked, false for one that the picture has already
		public bool UserDefined {
			get { return userDefined; }
		}
	}
}

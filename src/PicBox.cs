using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZenroNo {
	/// <summary>
	/// Represents a Windows picture box control for displaying an image.
	/// </summary>

	public partial class PicBox : Control {

		public delegate void UserDefinedFaceAddedHandler ( PicBoxFace face );

		public event UserDefinedFaceAddedHandler userDefinedFaceAdded;

		private List<PicBoxFace> userDefinedFaces = new List<PicBoxFace> ( );

		private List<PicBoxFace> existingFaces = new List<PicBoxFace> ( );

		public List<PicBoxFace> ExistingFaces {
			get {
				return existingFaces;
			}
			set {
				// The setter stores a copy, but the getter returns the live list. Changes made
				// through it affect duplicate-name checks.
				this.existingFaces = (value == null ? new List<PicBoxFace> ( ) : new List<PicBoxFace> ( value ));
			}
		}

		// Zoom factor for displayed image
		private float currentZoom = 1.0F;

		// Translucent brush for selected faces
		private SolidBrush transBrush = new SolidBrush ( Color.FromArgb ( 127, 255, 255, 255 ) );

		//============================================================
		// Positioning for face name labels
		//============================================================
		private Font faceLabelFont = new Font ( "Arial", 10.0F, FontStyle.Bold );

		private int faceLabelOffsetY = 3;
		private int faceLabelMarginX = 10;
		private int faceLabelMarginY = 5;
		private int faceLabelRadius = 8;
		private int faceLabelAlpha = 150;

		private Color faceLabelFrameColor = Color.Black;
		private float faceLabelFrameThickness = 1.0F;

		private Color faceLabelTextColor = Color.Black;

		// Initial values for inner and outer rectangle
		private Point ptOriginal = new Point ( -1, -1 );

		private Point ptLast = new Point ( -1, -1 );

		// Indicate wether rectangle shoud be moved
		private Point mvOrigin = new Point ( -1, -1 );

		// Old rectangle values for recalculation
		private Point mvRealOriginal = new Point ( );
		private Point mvRealLast = new Point ( );

		// Indicate semi-defined state
		private Point buttonDownPoint = new Point ( -1, -1 );

		// We'll use a BufferedGraphicsContext and a ManagedBackBuffer to
		// manage double buffering for us.
		private BufferedGraphicsContext GraphicManager;
		private BufferedGraphics ManagedBackBuffer;

		// This PictureBox control's custom constructor
		public PicBox ( ) {
			InitializeComponent ( );

			// Set control styles for double buffering.
			this.SetStyle ( ControlStyles.OptimizedDoubleBuffer, true );
			this.SetStyle ( ControlStyles.UserPaint, true );
			this.SetStyle ( ControlStyles.AllPaintingInWmPaint, true );

			// Create BufferedGraphicsContext and ManagedBackBuffer.
			this.GraphicManager = BufferedGraphicsManager.Current;
			// Allocate uses the context's buffer only for sizes within MaximumBuffer. One pixel of
			// headroom keeps the client area inside that limit. OnResize repeats this for each new
			// size.
			this.GraphicManager.MaximumBuffer = new Size ( Width + 1, Height + 1 );
			using ( Graphics targetGraphics = this.CreateGraphics ( ) ) {
				this.ManagedBackBuffer = GraphicManager.Allocate ( targetGraphics,
							  this.ClientRectangle );
			}

			// Changing the size here raises OnResize, which allocates the buffer again at the new
			// size.
			this.Size = new Size ( 200, 200 );

			// Register memory cleanup.
			Application.ApplicationExit += new EventHandler ( MemoryCleanup );

		}

		// This PictureBox control's custom constructor
		public PicBox ( IContainer container ) : this ( ) {
			container.Add ( this );
		}

		// Called at application exit - provides one last chance for this
		// class to do resource cleanup.
		private void MemoryCleanup ( object sender, EventArgs e ) {
			if ( workingImage != null ) {
				workingImage.Dispose ( );
				workingImage = null;
			}

			if ( ManagedBackBuffer != null ) {
				ManagedBackBuffer.Dispose ( );
				ManagedBackBuffer = null;
			}

			if ( transBrush != null ) {
				transBrush.Dispose ( );
				transBrush = null;
			}

			if ( faceLabelFont != null ) {
				faceLabelFont.Dispose ( );
				faceLabelFont = null;
			}
		}

		// This control's OnPaint override.
		// Called when the control needs to paint itself.
		protected override void OnPaint ( PaintEventArgs e ) {
			// Generate buffer image (draw the background pattern).
			if ( ManagedBackBuffer != null ) {
				DrawMyself ( ManagedBackBuffer.Graphics );

				// Render BufferedGraphics to the specified graphics object.
				ManagedBackBuffer.Render ( e.Graphics );
			}

			// TopLevelControl can be null during construction, so the hook waits for the first
			// paint. The flag is set before the null check, so a control first painted without a
			// top-level parent never hooks it later.
			if ( !toplevelMoveHandlerAdded ) {
				toplevelMoveHandlerAdded = true;
				if ( this.TopLevelControl != null ) {
					this.TopLevelControl.Move += new EventHandler ( this.TopLevelControl_Move );
				}
			}
		}

		protected override void OnSizeChanged ( EventArgs e ) {
			base.OnSizeChanged ( e );

			GenerateResizedImage ( );
			Invalidate ( );
		}
		
		// Called when the control is resized
		protected override void OnResize ( EventArgs e ) {
			base.OnResize ( e );

			// A resize can arrive before the constructor assigns GraphicManager. A zero-sized
			// control gets no new buffer and keeps the previous one.
			if ( this.GraphicManager == null || Height <= 0 || Width <= 0 ) {
				return;
			}

			// Re-create buffer.
			if ( ManagedBackBuffer != null ) {
				ManagedBackBuffer.Dispose ( );
			}
			this.GraphicManager.MaximumBuffer = new Size ( this.Width + 1, this.Height + 1 );
			using ( Graphics targetGraphics = this.CreateGraphics ( ) ) {
				this.ManagedBackBuffer = GraphicManager.Allocate ( targetGraphics,
												this.ClientRectangle );
			}

			// Redraw.
			GenerateResizedImage ( );
			// Refresh paints synchronously, so the freshly allocated buffer is filled at once.
			this.Refresh ( );
		}

		protected override void OnKeyPress ( KeyPressEventArgs e ) {
			base.OnKeyPress ( e );

			// Cancel
			if ( e.KeyChar == (char) Keys.Escape ) {
				// Escape drops the frame and hides the input form, the same as its cancel button.
				faceUserForm_cancelEvent ( );
				e.Handled = true;
			}
		}

		protected override void OnMove ( EventArgs e ) {
			base.OnMove ( e );
			PositionInputBox ( );
		}

		private bool toplevelMoveHandlerAdded = false;
	
		// Will fire when the form is being repositioned.
		private void TopLevelControl_Move ( object sender, EventArgs e ) {
			PositionInputBox ( );
		}

		private Point InvalidPoint ( ) {
			return new Point ( -1, -1 );
		}

		/// <summary>
		/// Negative coordinates mark an unset point. (-1,-1) is the sentinel for ptOriginal,
		/// ptLast, mvOrigin and buttonDownPoint.
		/// </summary>
		private bool IsValidPoint ( Point point ) {
			return ( ( ( ( point.X >= 0 ) && ( point.Y >= 0 ) ) ) );
		}

		// Constructs normalized rectangle from points
		private Rectangle NormRectangle ( Point p1, Point p2 ) {
			// Returns an empty rectangle if either point is unset. Otherwise it orders the
			// corners, so (150,40) and (50,90) give X 50, Y 40, width 100, height 50.
			if ( !IsValidPoint ( p1 ) || !IsValidPoint ( p2 ) ) {
				return new Rectangle ( 0, 0, 0, 0 );
			} else {
				return new Rectangle ( ( ( p1.X < p2.X ) ? p1.X : p2.X ),
					( ( p1.Y < p2.Y ) ? p1.Y : p2.Y ),
					( ( p1.X < p2.X ) ? p2.X - p1.X : p1.X - p2.X ),
					( ( p1.Y < p2.Y ) ? p2.Y - p1.Y : p1.Y - p2.Y ) );
			}
		}

		// Draw rectangle using coordinates relative to client origin
		private void MyDrawReversibleRectangle ( Point p1, Point p2 ) {
			// ControlPaint.DrawReversibleFrame takes screen coordinates and inverts the pixels it
			// touches, so drawing the same frame twice erases it. Every caller must erase with the
			// old ptOriginal and ptLast before changing them, or a stale frame stays on screen.
			Rectangle rectangle = NormRectangle ( PointToScreen ( p1 ), PointToScreen ( p2 ) );

			ControlPaint.DrawReversibleFrame ( rectangle, Color.Red, FrameStyle.Thick );
		}

		private void StartRect ( int x, int y ) {
			// Start marking semi-defined state
			this.ptOriginal = new Point ( x, y );

			// ptLast stays unset until the first drag, so the first DrawRect has no old frame to
			// erase.
			this.ptLast = InvalidPoint ( );
		}

		// Clear rectangle
		private void ClearRect ( ) {
			// Erase the last drawn rectangle.
			if ( IsValidPoint ( ptLast ) ) // If the points are semi-defined
				MyDrawReversibleRectangle ( ptOriginal, ptLast ); // Erase the old rectangle.

			// Reset values
			ptOriginal = InvalidPoint ( );
			ptLast = InvalidPoint ( );
		}

		//move currently bounding rectangle
		private void MoveRect ( Point pt ) {
			// Erase rectangle
			MyDrawReversibleRectangle ( ptOriginal, ptLast );
			// Start from the snapshot taken at button down, not from the current position.
			Rectangle original = NormRectangle ( mvRealOriginal, mvRealLast );
			int deltaX = pt.X - mvOrigin.X;
			int deltaY = pt.Y - mvOrigin.Y;
			// The clamp keeps the whole rectangle inside the displayed image. With the image at X
			// 20..420 and a 100-wide rectangle, X stays within 20..320. The Min is applied last,
			// so a rectangle wider than the image lines up with the image's right edge.
			original.X = Math.Min ( WorkImgRect.Right - original.Width, Math.Max ( WorkImgRect.X, original.X + deltaX ) );
			original.Y = Math.Min ( WorkImgRect.Bottom - original.Height, Math.Max ( WorkImgRect.Y, original.Y + deltaY ) );
			ptOriginal = original.Location;
			ptLast = new Point ( original.Right, original.Bottom );

			// Re-draw rectangle
			MyDrawReversibleRectangle ( ptOriginal, ptLast );
		}

		// Actually perform the semi-defining
		private void DrawRect ( Point pt ) {
			// ptLast is then clamped to the image bounds before drawing.
			if ( IsValidPoint ( ptLast ) ) {
				// Erase the last drawn rectangle.
				MyDrawReversibleRectangle ( ptOriginal, ptLast );
			}

			// Set new bottom right of rectangle
			ptLast = new Point ( Math.Min ( WorkImgRect.Right, Math.Max ( WorkImgRect.X, pt.X ) ), Math.Min ( WorkImgRect.Bottom, Math.Max ( WorkImgRect.Y, pt.Y ) ) );

			// Draw the newly sized rectangle.
			MyDrawReversibleRectangle ( ptOriginal, ptLast );
		}

		// Control whether the initial rectangle has already been defined
		private bool FrameZoneIsSet ( ) {
			return IsValidPoint ( ptOriginal );
		}

		private bool fixX;

		private bool fixY;

		// Respond to left mouse button down event
		// May be defining upper left corner of sub-image rectangle or
		// selecting one ofthe eight points of a sub-image rectangle
		// to move before the rectangle has been fully defined (semi-defined state).
		private void FrameZoneButtonDown ( FrameZone zone, Point btnDownPoint ) {
			// For move determine the distance between the mouse down and the top left
			if ( zone == FrameZone.Inside ) {
				// Snapshot of the press point and the rectangle. MoveRect offsets this snapshot by
				// the total mouse travel rather than by each step, so after being stopped at the
				// image edge the rectangle follows the mouse back exactly.
				mvOrigin = btnDownPoint;
				mvRealOriginal = ptOriginal;
				mvRealLast = ptLast;
				return;
			}

			// erase the rectangle.
			MyDrawReversibleRectangle ( ptOriginal, ptLast );

			Rectangle normRect = NormRectangle ( ptOriginal, ptLast ); //normalize rectangle
			// For corner zones ptLast stays at the press point, which snaps that corner to the
			// mouse. Edge zones overwrite it in the switch below.
			ptLast = btnDownPoint;
			// Top and Bottom drags lock X, and Left and Right drags lock Y. Corner drags clear
			// both flags. OnMouseMove reads them when building the next point.
			fixX = zone == FrameZone.Top || zone == FrameZone.Bottom;
			fixY = zone == FrameZone.Left || zone == FrameZone.Right;

			// The grabbed edge or corner becomes ptLast and the opposite corner becomes the fixed
			// ptOriginal, so later DrawRect calls only ever move ptLast. For an edge, ptLast sits
			// on a corner of that edge. fixX or fixY then holds the other axis there, so dragging
			// the top edge of (50,50)-(150,110) keeps X at 50 and changes only Y.
			switch ( zone ) {
				case FrameZone.Top:
				case FrameZone.Left: {
						ptOriginal = new Point ( normRect.Right, normRect.Bottom );
						ptLast = new Point ( normRect.X, normRect.Y );
						break;
					}
				case FrameZone.Bottom:
				case FrameZone.Right: {
						ptOriginal = new Point ( normRect.X, normRect.Y );
						ptLast = new Point ( normRect.Right, normRect.Bottom );
						break;
					}
				case FrameZone.UpperLeft: {
						ptOriginal = new Point ( normRect.Right, normRect.Bottom );
						break;
					}
				case FrameZone.UpperRight: {
						ptOriginal = new Point ( normRect.X, normRect.Bottom );
						break;
					}
				case FrameZone.LowerLeft: {
						ptOriginal = new Point ( normRect.Right, normRect.Y );
						break;
					}
				case FrameZone.LowerRight: {
						ptOriginal = new Point ( normRect.X, normRect.Y );
						break;
					}
			}

			// Draw the newly dimensioned rectangle
			MyDrawReversibleRectangle ( ptOriginal, ptLast );
		}

		private void LeftButtonDown ( MouseEventArgs e ) {
			// Maybe the user clicked a border point
			if ( FrameZoneIsSet ( ) ) {
				// Determine which frame zone was clicked into
				FrameZone zone = FrameGetZone ( e.Location );

				// A press on a grab zone edits the existing frame. A press anywhere else discards
				// it and starts a new one.
				if ( zone != FrameZone.None ) {
					FrameZoneButtonDown ( zone, e.Location );
					return;
				}

				// Forget the smpr
				ClearRect ( );
			}
			
			// Hover and selection are cleared below, so a hovered face is reported as left first.
			if ( curFace != null && FaceLeave != null ) {
				FaceLeave ( this, new EventArgs ( ) );
			}
			selFaces = null;
			curFace = null;
			Invalidate ( );

			// Start marking a new rectangle
			StartRect ( e.X, e.Y );
		}

		private int initialMoveDelta;

		protected override void OnMouseDown ( MouseEventArgs e ) {
			base.OnMouseDown ( e );

			this.Focus ( );

			if ( e.Button == MouseButtons.Left ) {
				initialMoveDelta = 10;
				this.buttonDownPoint = e.Location;
				LeftButtonDown ( e );
			}
		}

		private FaceUserForm faceUserForm;

		private void PositionInputBox ( ) {
			if ( faceUserForm == null ) {
				return;
			}

			if ( !FrameZoneIsSet ( ) ) {
				return;
			}

			Rectangle normRect = NormRectangle ( ptOriginal, ptLast ); //normalize rectangle
			Point newLocation = new Point ( );

			// The input form goes 10 pixels left of the rectangle, or 10 pixels right of it if
			// that would start left of client X 0. With the rectangle at X 50 and a 200-wide form,
			// -160 is negative, so X becomes Right + 10. Vertically the form is centred on the
			// rectangle.
			newLocation.X = normRect.X - faceUserForm.Size.Width - 10;
			if ( newLocation.X < 0 ) {
				newLocation.X = normRect.Right + 10;
			}

			newLocation.Y = normRect.Y + (normRect.Height - faceUserForm.Size.Height) / 2;
		
			faceUserForm.Location = PointToScreen ( newLocation );
			if ( !faceUserForm.Visible ) {
				faceUserForm.Show ( this );
			}
		}

		private void ShowInputBox ( ) {
			if ( !FrameZoneIsSet ( ) ) {
				return;
			}

			if ( faceUserForm == null ) {
				faceUserForm = new FaceUserForm ( );
				faceUserForm.acceptEvent += new FaceUserFormAcceptEvent ( faceUserForm_acceptEvent );
				faceUserForm.cancelEvent += new FaceUserFormCancelEvent ( faceUserForm_cancelEvent );
			}

			// The name is cleared on every call, which includes each mouse-up while a frame is
			// set.
			faceUserForm.PersonName = "";

			PositionInputBox ( );
		}

		private void HideInputBox ( ) {
			if ( faceUserForm != null ) {
				faceUserForm.Hide ( );
			}
		}

		private void faceUserForm_cancelEvent ( ) {
			HideInputBox ( );
			ClearRect ( );
			mvOrigin = InvalidPoint ( );
			this.Cursor = Cursors.Default;
			buttonDownPoint = InvalidPoint ( );
		}

		private bool NewPersonNameIsOK ( string newPersonName ) {
			// Is name a duplicate of user defined faces?
			if ( userDefinedFaces.Find ( entry => entry.Name.Equals ( newPersonName ) ) != null ) {
				return false;
			}

			// Is name a duplicate of existing face?
			if ( existingFaces.Find ( entry => entry.Name.Equals ( newPersonName ) ) != null ) {
				return false;
			}

			return true;
		}

		private void faceUserForm_acceptEvent ( ) {
			string newPerson = faceUserForm.PersonName.Trim ( );

			// A name that is empty after trimming is handled as a cancel.
			if ( string.IsNullOrEmpty ( newPerson ) ) {
				faceUserForm_cancelEvent ( );
				return;
			}

			// On a duplicate name the form and frame stay open so the name can be changed.
			if ( !NewPersonNameIsOK ( newPerson ) ) {
				MessageBox.Show ( "ERROR: Person name is not valid, because it exists already.", "ERROR: Duplicate person name!", MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			Rectangle rectFace = NormRectangle ( ptOriginal, ptLast ); //normalize rectangle

			RectangleF normalizedFaceRect = RectToFaceRect ( rectFace );

			PicBoxFace face = new PicBoxFace ( normalizedFaceRect, newPerson, true );

			userDefinedFaces.Add ( face );
			// The array is rebuilt with the new face appended, treating null as empty. This
			// happens before userDefinedFaceAdded, so handlers already see the face in AllFaces.
			List<PicBoxFace> faces = new List<PicBoxFace> ( allFaces ?? new PicBoxFace[0] );
			faces.Add ( face );
			allFaces = faces.ToArray ( );

			if ( userDefinedFaceAdded != null ) {
				userDefinedFaceAdded ( face );
			}

			curFace = null;
			selFaces = null;
			Invalidate ( );

			HideInputBox ( );
			ClearRect ( );
			mvOrigin = InvalidPoint ( );
			this.Cursor = Cursors.Default;
			buttonDownPoint = InvalidPoint ( );
		}

		protected override void OnMouseUp ( MouseEventArgs e ) {
			base.OnMouseUp ( e );

			// Check if rectangle is big enough
			Rectangle rect = NormRectangle ( ptOriginal, ptLast ); //normalize rectangle
			
			// A frame 5 pixels or less in either dimension is discarded together with the input
			// form.
			if ( rect.Width <= 5 || rect.Height <= 5 ) {
				HideInputBox ( );
				ClearRect ( );
			}

			mvOrigin = InvalidPoint ( );
			buttonDownPoint = InvalidPoint ( );

			if ( FrameZoneIsSet ( ) ) {
				ShowInputBox ( );
			}	

		}

		private enum FrameZone {
			None,
			Top,
			Bottom,
			Left,
			Right,
			UpperLeft,
			UpperRight,
			LowerLeft,
			LowerRight,
			Inside
		}

		// Graphical feedback for the mouse button 
		// if the user clicks within the rectangle near
		// an edge or corner the cursor changes to indicate
		// which side or corner will be moved if the user drags.

		private FrameZone FrameGetZone ( Point pt ) {
			// Allow for grab bar extending from edge's midpoint
			FrameZone zone = FrameZone.None;
			// Half the thickness of each grab strip. Corners are 20x20 squares centred on the
			// corner, moved so they never start above or left of the image.
			int grabSize = 10;

			// Create eight rectangles for testing purposes
			Rectangle normRect = NormRectangle ( ptOriginal, ptLast ); //normalize rectangle
			Rectangle rectTop = new Rectangle ( normRect.X + grabSize, Math.Max ( WorkImgRect.Y, normRect.Y - grabSize ), normRect.Width - 2 * grabSize, 2 * grabSize );
			Rectangle rectBottom = new Rectangle ( normRect.X + grabSize, Math.Max ( WorkImgRect.Y, normRect.Bottom - grabSize ), normRect.Width - 2 * grabSize, 2 * grabSize );
			Rectangle rectLeft = new Rectangle ( normRect.X - grabSize, normRect.Y + grabSize, 2 * grabSize, normRect.Height - 2 * grabSize );
			Rectangle rectRight = new Rectangle ( normRect.Right - grabSize, normRect.Y + grabSize, 2 * grabSize, normRect.Height - 2 * grabSize );
			Rectangle rectUpperLeft = new Rectangle ( Math.Max ( WorkImgRect.X, normRect.X - grabSize ), Math.Max ( WorkImgRect.Y, normRect.Y - grabSize ), 2 * grabSize, 2 * grabSize );
			Rectangle rectLowerLeft = new Rectangle ( Math.Max ( WorkImgRect.X, normRect.X - grabSize ), Math.Max ( WorkImgRect.Y, normRect.Bottom - grabSize ), 2 * grabSize, 2 * grabSize );
			Rectangle rectUpperRight = new Rectangle ( Math.Max ( WorkImgRect.X, normRect.Right - grabSize ), Math.Max ( WorkImgRect.Y, normRect.Y - grabSize ), 2 * grabSize, 2 * grabSize );
			Rectangle rectLowerRight = new Rectangle ( Math.Max ( WorkImgRect.X, normRect.Right - grabSize ), Math.Max ( WorkImgRect.Y, normRect.Bottom - grabSize ), 2 * grabSize, 2 * grabSize );

			// Perform the actual tests
			if ( rectUpperLeft.Contains ( pt ) ) {
				zone = FrameZone.UpperLeft;
			} else if ( rectLowerRight.Contains ( pt ) ) {
				zone = FrameZone.LowerRight;
			} else if ( rectLowerLeft.Contains ( pt ) ) {
				zone = FrameZone.LowerLeft;
			} else if ( rectUpperRight.Contains ( pt ) ) {
				zone = FrameZone.UpperRight;
			} else if ( normRect.Contains ( pt ) ) {
				zone = FrameZone.Inside;
			} else if ( rectTop.Contains ( pt ) ) {
				zone = FrameZone.Top;
			} else if ( rectBottom.Contains ( pt ) ) {
				zone = FrameZone.Bottom;
			} else if ( rectLeft.Contains ( pt ) ) {
				zone = FrameZone.Left;
			} else if ( rectRight.Contains ( pt ) ) {
				zone = FrameZone.Right;
			} else {
				zone = FrameZone.None;
			}

			return zone;
		}

		// Mouse move event method for MfcFrameZone.
		// Two uses:
		// (1) Move submage rectangle inner and outer rectangle
		// (2) Indicate which FrameZone rectangle would be affected if the mouse
		//        button were pressed and dragged from the current position
		protected override void OnMouseMove ( MouseEventArgs e ) {
			base.OnMouseMove ( e );

			// buttonDownPoint is valid only between a left press and the release or a cancel.
			if ( IsValidPoint ( buttonDownPoint ) ) {
				//case where left mouse button is down, but mouse has not yet moved far enough
				//and does not yet have an initial sub-image rectangle
				if ( IsValidPoint ( mvOrigin ) ) { // Case where we're dragging top level rect
					MoveRect ( e.Location );
					PositionInputBox ( );
				} else {
					// During edge drags one coordinate is pinned to the current ptLast, so the
					// rectangle changes along one axis only.
					Point maybe = new Point ( (fixX ? ptLast.X : e.X), (fixY ? ptLast.Y : e.Y) );

					// A drag takes effect only once the mouse has moved 10 pixels on either axis
					// from the press point, so a plain click makes no tiny rectangle. After that
					// initialMoveDelta is 0 and every move redraws. OnMouseDown resets it on each
					// press, so edits of an existing frame wait for the same threshold.
					if ( initialMoveDelta > 0 ) {
						if ( (Math.Abs ( buttonDownPoint.X - maybe.X ) >= initialMoveDelta) ||
							(Math.Abs ( buttonDownPoint.Y - maybe.Y ) >= initialMoveDelta) ) {
							initialMoveDelta = 0;
							DrawRect ( maybe );
							ShowInputBox ( );
						}
					} else {
						DrawRect ( maybe );
						PositionInputBox ( );
					}
				}
			} else if ( FrameZoneIsSet ( ) ) {
				// We have a rectangle - provide cursor feedback
				switch ( FrameGetZone ( e.Location ) ) {
					case FrameZone.Top:
					case FrameZone.Bottom:
						this.Cursor = Cursors.SizeNS;
						break;
					case FrameZone.Left:
					case FrameZone.Right:
						this.Cursor = Cursors.SizeWE;
						break;
					case FrameZone.UpperLeft:
					case FrameZone.LowerRight:
						this.Cursor = Cursors.SizeNWSE;
						break;
					case FrameZone.UpperRight:
					case FrameZone.LowerLeft:
						this.Cursor = Cursors.SizeNESW;
						break;
					case FrameZone.Inside:
						this.Cursor = Cursors.SizeAll;
						break;
					default:
						this.Cursor = Cursors.Default;
						break;
				}
			} else {
				// No button held and no frame set, so this is hover tracking. Events fire only
				// when curFace changes. Moving straight from one face onto another raises
				// FaceEnter but not FaceLeave.
				PicBoxFace face = SearchFace ( e.Location );

				// Mouse over a face
				if ( face != curFace ) {
					curFace = face;

					Invalidate ( );

					if ( curFace != null && FaceEnter != null ) {
						FaceEnter ( this, new EventArgs ( ) );
					}

					if ( curFace == null && FaceLeave != null ) {
						FaceLeave ( this, new EventArgs ( ) );
					}
				}
			}
		}

		private PicBoxFace[] allFaces;

		private PicBoxFace[] selFaces;

		public PicBoxFace[] UserDefinedFaces {
			get {
				// Returns a copy, so changing the array does not change the stored faces.
				return (userDefinedFaces.ToArray ( ));
			}
			set {
				userDefinedFaces = (value == null ? new List<PicBoxFace> ( ) : new List<PicBoxFace> ( value ));
			}
		}

		public PicBoxFace[] AllFaces {
			get { return allFaces; }
			set {
				// Hover and selection are cleared because they may refer to faces of the previous
				// array.
				allFaces = value;
				curFace = null;
				selFaces = null;
				Invalidate ( );
			}
		}

		public PicBoxFace[] SelectedFaces {
			get { return selFaces; }
			set {
				selFaces = value;
				Invalidate ( );
			}
		}

		[Description ( "Fires when the mouse enters a face." )]
		public event EventHandler FaceEnter;

		[Description ( "Fires when the mouse leaves a face." )]
		public event EventHandler FaceLeave;

		private void GenerateResizedImage ( ) {
			// The previous scaled bitmap is disposed on every resize, image change or draw-mode
			// change before a new one is made.
			if ( workingImage != null ) {
				workingImage.Dispose ( );
				workingImage = null;
			}

			// Below this size workingImage stays null. Painting then shows only background and
			// border, and WorkImgRect is empty.
			if ( origImage == null || Width <= 2 * BorderWidth || Height <= 2 * BorderWidth ) {
				return;
			}

			Size displaySize = new Size ( Width - 2 * BorderWidth, Height - 2 * BorderWidth );
			Rectangle imageRect = AspectRectangle ( this.origImage.Size, displaySize );

			workingImage = new Bitmap ( imageRect.Width, imageRect.Height );
			using ( Graphics g = Graphics.FromImage ( workingImage ) ) {
				// drawMode is applied only when currentZoom is below 1. Otherwise the default
				// filter is used.
				g.InterpolationMode = currentZoom < 1.0F ? drawMode : InterpolationMode.Default;
				Rectangle srcRect = new Rectangle ( 0, 0, origImage.Width, origImage.Height );
				Rectangle destRect = new Rectangle ( 0, 0, workingImage.Width, workingImage.Height );
				g.DrawImage ( origImage, destRect, srcRect, GraphicsUnit.Pixel );
			}
		}

		private void DrawMyself ( Graphics g ) {
			using ( SolidBrush backgroundBrush = new SolidBrush ( BackColor ) ) {
				g.FillRectangle ( backgroundBrush, 0, 0, Width, Height );
			}

			if ( workingImage != null ) {
				g.DrawImageUnscaled ( workingImage, WorkImgRect );

				// Face labels and the selection are hidden while a frame is being drawn or edited.
				if ( !FrameZoneIsSet ( ) ) {
					DrawSelectedFaces ( g );

					if ( curFace != null ) {
						if ( showAllFacesOnHover ) {
							foreach ( PicBoxFace face in allFaces ) {
								DrawFaceName ( g, face );
							}
						} else {
							DrawFaceName ( g, curFace );
						}
					}
				}
			}

			DrawBorder ( g );
		}

		private PointF WorkImgPointF {
			get {
				// Centres the scaled image inside the border. With Width 300, BorderWidth 1 and a
				// 200-wide image, X = 1 + (298 - 200) / 2 = 50. With no image this is the centre
				// of the client area.
				return new PointF (
					(BorderWidth + (Width - 2 * BorderWidth - ( workingImage == null ? 0 : workingImage.Width ) ) / 2.0F),
					(BorderWidth + (Height - 2 * BorderWidth - ( workingImage == null ? 0 : workingImage.Height )) / 2.0F) );
			}
		}

		private Point WorkImgPoint {
			get {
				PointF point = WorkImgPointF;
				return new Point ( (int) Math.Round ( point.X ), (int) Math.Round ( point.Y ) );
			}
		}

		private RectangleF WorkImgRectF {
			get {
				return new RectangleF ( WorkImgPointF, new SizeF ( workingImage == null ? 0 : workingImage.Width, workingImage == null ? 0 : workingImage.Height ) );
			}
		}

		private Rectangle WorkImgRect {
			get {
				RectangleF rect = WorkImgRectF;
				return new Rectangle ( (int) Math.Round ( rect.X ), (int) Math.Round ( rect.Y ), (int) Math.Round ( rect.Width ), (int) Math.Round ( rect.Height ) );
			}
		}

		private RectangleF RectToFaceRect ( Rectangle rect ) {
			RectangleF workImgRect = WorkImgRectF;
			// Converts a client rectangle into fractions of the displayed image, so stored faces
			// do not depend on the control size. With the image at X 20 and 400 wide, a rectangle
			// at X 120 and 100 wide gives X 0.25 and width 0.25. Float division by a zero-sized
			// image yields infinity or NaN, not an exception.
			return new RectangleF ( ((rect.X - workImgRect.X) / workImgRect.Width), ((rect.Y - workImgRect.Y) / workImgRect.Height), (rect.Width / workImgRect.Width), (rect.Height / workImgRect.Height) );
		}

		private RectangleF FaceRectF ( PicBoxFace face ) {
			RectangleF workImgRect = WorkImgRectF;
			// Inverse of RectToFaceRect: X 0.25 and width 0.25 on an image at X 20 and 400 wide
			// give X 120 and width 100.
			return new RectangleF ( (workImgRect.X + (face.Box.X * workImgRect.Width)), (workImgRect.Y + (face.Box.Y * workImgRect.Height)), (face.Box.Width * workImgRect.Width), (face.Box.Height * workImgRect.Height) );
		}

		private Rectangle FaceRect ( PicBoxFace face ) {
			RectangleF rect = FaceRectF ( face );
			return new Rectangle ( (int) Math.Round ( rect.X ), (int) Math.Round ( rect.Y ), (int) Math.Round ( rect.Width ), (int) Math.Round ( rect.Height ) );
		}

		private PointF RotateTranslate ( PointF pt ) {
			// Tag must hold a boxed RotateFlipType, or the unboxing throws. Only Rotate90FlipNone
			// is mapped: an offset (dx,dy) from the image origin becomes (Width - dy, dx), so
			// (0,0) maps to the top-right corner. Every other value gives (0,0).
			RotateFlipType ort = (RotateFlipType) origImage.Tag;
			RectangleF rect = WorkImgRectF;

			if ( ort == RotateFlipType.Rotate90FlipNone ) {
				return (new PointF ( -(pt.Y - rect.Y) + rect.X + rect.Width, (pt.X - rect.X) + rect.Y ));
			}

			return (new PointF ( 0.0F, 0.0F ));
		}

		private void DrawSelectedFaces ( Graphics g ) {
			if ( selFaces == null || selFaces.Length <= 0 ) {
				return;
			}

			// A new Region is infinite. Excluding every selected face and filling the rest
			// lightens everything except the selected faces. Each face then gets a white outline
			// with black outlines one pixel inside and outside it.
			using ( Region region = new Region ( ) ) {
				List<RectangleF> boxes = new List<RectangleF> ( );
				List<RectangleF> bgBoxes = new List<RectangleF> ( );

				foreach ( PicBoxFace face in selFaces ) {
					RectangleF rect = FaceRectF ( face );
					region.Exclude ( rect );

					bgBoxes.Add ( new RectangleF ( rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2 ) );
					boxes.Add ( new RectangleF ( rect.X, rect.Y, rect.Width, rect.Height ) );
					bgBoxes.Add ( new RectangleF ( rect.X - 1, rect.Y - 1, rect.Width + 2, rect.Height + 2 ) );
				}

				g.FillRegion ( transBrush, region );
				g.DrawRectangles ( Pens.White, boxes.ToArray ( ) );
				g.DrawRectangles ( Pens.Black, bgBoxes.ToArray ( ) );
			}
		}

		private int BorderWidth {
			get {
				// Fixed3D uses a 2-pixel border, and every other style, None included, uses 1
				// pixel.
				return (borderStyle == BorderStyle.Fixed3D ? 2 : 1);
			}
		}

		private void DrawBorder ( Graphics g ) {
			int oBW = 0; // outside border width
			int iBW = 0; // inside border width;

			switch ( borderStyle ) {
				case BorderStyle.Fixed3D:
					// draw "Fixed3D-Control" color border
					using ( Pen pen = new Pen ( Color.FromArgb ( 172, 168, 152 ), 1 ) ) {
						g.DrawLine ( pen, new Point ( 0, Height - 1 ), new Point ( 0, 0 ) );
						g.DrawLine ( pen, new Point ( 0, 0 ), new Point ( Width - 1 ) );
					}

					// draw "Dark" color border
					using ( Pen pen = new Pen ( Color.FromArgb ( 113, 111, 110 ), 1 ) ) {
						g.DrawLine ( pen, new Point ( 1, Height - 2 ), new Point ( 1, 1 ) );
						g.DrawLine ( pen, new Point ( 1, 1 ), new Point ( Width - 2, 1 ) );
					}

					// draw "Fixed3D-Control Dark Shadow" color border if there is Horiz or Vert scroll bar
					using ( Pen pen = new Pen ( Color.FromArgb ( 255, 255, 255 ), 1 ) ) {
						g.DrawLine ( pen, new Point ( 0, Height - 1 - oBW ), new Point ( Width - 1, Height - 1 - oBW ) );
						g.DrawLine ( pen, new Point ( Width - 1 - iBW, Height - 1 ), new Point ( Width - 1 - iBW, 0 ) );
					}

					// draw "Bright" color border
					using ( Pen pen = new Pen ( Color.FromArgb ( 241, 239, 226 ), 1 ) ) {
						g.DrawLine ( pen, new Point ( 1, Height - 2 - oBW ), new Point ( Width - 2, Height - 2 - oBW ) );
						g.DrawLine ( pen, new Point ( Width - 2 - iBW, Height - 2 ), new Point ( Width - 2 - iBW, 2 ) );
					}
					break;
				case BorderStyle.FixedSingle:
					// draw "Window Frame" color border
					using ( Pen pen = new Pen ( Color.FromArgb ( 127, 157, 185 ), 1 ) ) {
						g.DrawRectangle ( pen, 0, 0, Width - 1 - iBW, Height - 1 - oBW );
					}
					break;
			}
		}

		// Draws the string
		private void DrawFaceName ( Graphics g, PicBoxFace face ) {
			if ( face == null ) {
				return;
			}

			// The label box is text size plus 10 pixels on each side and 5 above and below. It is
			// centred horizontally under the face, 3 pixels below its bottom.
			SizeF stringSize = g.MeasureString ( face.Name, faceLabelFont );

			// Rectange of the face
			RectangleF rect = FaceRectF ( face );

			// Vertical boundaries
			RectangleF frameRect = new RectangleF (
				(rect.X + rect.Width / 2.0F - (stringSize.Width + 2 * faceLabelMarginX) / 2.0F),
				(rect.Y + rect.Height + faceLabelOffsetY),
				(stringSize.Width + 2 * faceLabelMarginX),
				(stringSize.Height + 2 * faceLabelMarginY) );

			RectangleF workImgRect = WorkImgRectF;
			// The label is pushed back inside the image. The right and bottom checks run last, so
			// a label larger than the image lines up with the image's right or bottom edge.
			if ( frameRect.X < workImgRect.X ) {
				frameRect.X = workImgRect.X;
			}

			if ( frameRect.Y < workImgRect.Y ) {
				frameRect.Y = workImgRect.Y;
			}

			if ( frameRect.Right > workImgRect.Right ) {
				frameRect.X = workImgRect.Right - frameRect.Width;
			}

			if ( frameRect.Bottom > workImgRect.Bottom ) {
				frameRect.Y = workImgRect.Bottom - frameRect.Height;
			}

			// Position of the string
			PointF stringPoint = new PointF ( frameRect.X + faceLabelMarginX, frameRect.Y + faceLabelMarginY );

			// Draw a rectangle around the text
			using ( GraphicsPath roundedBox = RoundedRectangle.Create ( frameRect, faceLabelRadius ) ) {
				using ( SolidBrush whitish = new SolidBrush ( Color.FromArgb ( faceLabelAlpha, 255, 255, 255 ) ) ) {
					using ( Pen penBlack = new Pen ( faceLabelFrameColor, faceLabelFrameThickness ) ) {
						using ( Region whitishRegion = new Region ( roundedBox ) ) {
							g.FillRegion ( whitish, whitishRegion );
						}
						g.DrawPath ( penBlack, roundedBox );
					}
				}
			}

			// Draw the string
			using ( SolidBrush stringBrush = new SolidBrush ( faceLabelTextColor ) ) {
				g.DrawString ( face.Name, faceLabelFont, stringBrush, stringPoint );
			}
		}

		private BorderStyle borderStyle;

		[Category ( "Appearance" )]
		[DefaultValue ( typeof ( BorderStyle ), "None" )]
		[Browsable ( true )]
		[Description ( "Controls what type of border the PictureBox should have." )]
		public BorderStyle BorderStyle {
			get { return borderStyle; }
			set {
				if ( borderStyle != value ) {
					borderStyle = value;
					Invalidate ( );

					if ( BorderStyleChanged != null ) {
						BorderStyleChanged ( this, new EventArgs ( ) );
					}
				}
			}
		}

		[Description ( "Fires when the BorderStyle property has been changed." )]
		public event EventHandler BorderStyleChanged;

		private Image origImage;

		private Image workingImage;

		[Description ( "The Image for the PictureBox." )]
		[DefaultValue ( (string) null )]
		[Browsable ( true )]
		[Category ( "Appearance" )]
		public Image Image {
			get { return origImage; }
			set {
				origImage = value;
				GenerateResizedImage ( );
				Invalidate ( );

				if ( ImageChanged != null ) {
					ImageChanged ( this, new EventArgs ( ) );
				}
			}
		}

		[Description ( "Fires when the Image has been changed." )]
		public event EventHandler ImageChanged;

		private InterpolationMode drawMode;

		[Category ( "Appearance" )]
		[DefaultValue ( typeof ( InterpolationMode ), "Default" )]
		[Description ( "Controls the imaging filter that will be applied to the image if it is resized." )]
		[Browsable ( true )]
		public InterpolationMode DrawMode {
			get {
				return drawMode;
			}
			set {
				if ( drawMode != value ) {
					drawMode = value;
					if ( origImage != null ) {
						GenerateResizedImage ( );
					}

					if ( DrawModeChanged != null ) {
						DrawModeChanged ( this, new EventArgs ( ) );
					}
				}
			}
		}

		[Description ( "Fires when the DrawMode property has been changed." )]
		public event EventHandler DrawModeChanged;

		// Controls wether all faces are shown when hover one face.
		private bool showAllFacesOnHover;

		[DefaultValue ( typeof ( bool ), "false" )]
		[Category ( "Appearance" )]
		[Description ( "Controls wether all faces are shown when hover one face." )]
		[Browsable ( true )]
		public bool ShowAllFacesOnHover {
			get { return showAllFacesOnHover; }
			set {
				showAllFacesOnHover = value;
				Invalidate ( );
			}
		}

		[Description ( "Fires when the ShowAllFacesOnHover property has been changed." )]
		public event EventHandler ShowAllFacesOnHoverChanged;

		private Rectangle AspectRectangle ( Size original, Size desired ) {
			Size smallerDim = new Size ( );

			// Fits original into desired while keeping the aspect ratio. It starts from the longer
			// side and switches sides if the other one overflows. For example, 800x600 into
			// 400x400 gives 400x300 with offsets (0,50). GenerateResizedImage takes only the size,
			// and placement comes from WorkImgPointF.
			if ( original.Height > original.Width ) {
				smallerDim.Height = desired.Height;
				smallerDim.Width = (int) Math.Round ( (float) original.Width / (float) original.Height * desired.Height );
				if ( smallerDim.Width > desired.Width ) {
					smallerDim.Width = desired.Width;
					smallerDim.Height = (int) Math.Round ( (float) original.Height / (float) original.Width * desired.Width );
				}
			} else {
				smallerDim.Width = desired.Width;
				smallerDim.Height = (int) Math.Round ( (float) original.Height / (float) original.Width * desired.Width );
				if ( smallerDim.Height > desired.Height ) {
					smallerDim.Height = desired.Height;
					smallerDim.Width = (int) Math.Round ( (float) original.Width / (float) original.Height * desired.Height );
				}
			}

			Point offsets = new Point ( (int) Math.Round ( ( ( desired.Width - smallerDim.Width ) / 2.0F ) ), (int) Math.Round ( ( ( desired.Height - smallerDim.Height ) / 2.0F ) ) );
			return new Rectangle ( offsets, smallerDim );
		}

		private PicBoxFace curFace;
		
		private PicBoxFace SearchFace ( Point location ) {
			if ( allFaces != null ) {
				foreach ( PicBoxFace face in allFaces ) {
					// Hit-testing uses the rounded pixel rectangle. With overlapping faces, the
					// first one in array order wins.
					if ( FaceRect ( face ).Contains ( location ) ) {
						return face;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Provides a method for creating a GraphicsPath representing a filleted rectangle.
		/// </summary>
		public abstract class RoundedRectangle {

			#region RectangleCorners flag enum

			/// <summary>
			/// Specifies which corners are to be rounded.
			/// </summary>
			[Flags]
			public enum RectangleCorners {
				None = 0,
				TopLeft = 1,
				TopRight = 2,
				BottomLeft = 4,
				BottomRight = 8,
				/// <summary>
				/// Union of the four corner bits.
				/// </summary>
				All = 15
			}

			#endregion

			#region Create methods

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle.
			/// </summary>
			/// <param name="r">The Rectangle structure that represents the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <param name="corners">A bitwise combination of the RectangleCorners enumeration that spcifies which corners are to be rounded and which are not.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( Rectangle r, int radius, RectangleCorners corners ) {

				// define a corner 
				Rectangle Corner = new Rectangle ( r.Left, r.Top, Math.Min ( 2 * radius, r.Width ), Math.Min ( 2 * radius, r.Height ) );

				// define a corner 
				Rectangle UpperRightCorner = Corner;
				UpperRightCorner.X = r.Right - 2 * radius;

				// define a corner 
				Rectangle LowerLeftCorner = Corner;
				LowerLeftCorner.Y = r.Bottom - 2 * radius;

				// define a corner 
				Rectangle LowerRightCorner = LowerLeftCorner;
				LowerRightCorner.X = r.Right - 2 * radius;

				// cache these coordinates 
				Point[] points =
				{
					new Point(Corner.Left, Corner.Bottom),
					Corner.Location,
					new Point(Corner.Right, Corner.Top),
					UpperRightCorner.Location,
					new Point(UpperRightCorner.Right, UpperRightCorner.Top),
					new Point(UpperRightCorner.Right, UpperRightCorner.Bottom),
					new Point(LowerRightCorner.Right, LowerRightCorner.Top),
					new Point(LowerRightCorner.Right, LowerRightCorner.Bottom),
					new Point(LowerRightCorner.Left, LowerRightCorner.Bottom),
					new Point(LowerLeftCorner.Right, LowerLeftCorner.Bottom),
					new Point(LowerLeftCorner.Left, LowerLeftCorner.Bottom),
					LowerLeftCorner.Location,					
				};

				// The path runs clockwise from the lower end of the top-left corner. An unrounded
				// corner is traced through its three cached points as a right angle instead of an
				// arc.
				GraphicsPath roundedRect = new GraphicsPath ( );

				roundedRect.StartFigure ( );
				if ( (RectangleCorners.TopLeft & corners) == RectangleCorners.TopLeft ) { 
					// GDI+ measures angles clockwise from the positive X axis, so 180 to 270 is
					// the top-left quarter circle.
					roundedRect.AddArc ( Corner, 180, 90 );
				} else {
					roundedRect.AddLines ( new Point[] { points[0], points[1], points[2] } );
				}
				roundedRect.AddLine ( points[2], points[3] );

				if ( ( RectangleCorners.TopRight & corners ) == RectangleCorners.TopRight ) {
					roundedRect.AddArc ( UpperRightCorner, 270, 90 ); // upper right arc
				} else {
					roundedRect.AddLines ( new Point[] { points[3], points[4], points[5] } ); 
				}
				roundedRect.AddLine ( points[5], points[6] );

				if ( ( RectangleCorners.BottomRight & corners ) == RectangleCorners.BottomRight ) {
					roundedRect.AddArc ( LowerRightCorner, 0, 90 ); // lower right arc
				} else {
					roundedRect.AddLines ( new Point[] { points[6], points[7], points[8] } );
				}
				roundedRect.AddLine ( points[8], points[9] );

				if ( ( RectangleCorners.BottomLeft & corners ) == RectangleCorners.BottomLeft ) {
					roundedRect.AddArc ( LowerLeftCorner, 90, 90 ); // lower left arc
				} else {
					roundedRect.AddLines ( new Point[] { points[9], points[10], points[11] } );
				}
				roundedRect.AddLine ( points[11], points[0] );
				roundedRect.CloseFigure ( );

				return roundedRect;
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle.
			/// </summary>
			/// <param name="rect">The RectangleF structure that represents the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <param name="c">A bitwise combination of the RectangleCorners enumeration that spciifies which corners are to be rounded.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( RectangleF rect, int radius, RectangleCorners c ) {
				// Convert.ToInt32 rounds halves to even, so 10.5 becomes 10 and 11.5 becomes 12.
				return Create ( Convert.ToInt32 ( rect.X ),
					Convert.ToInt32 ( rect.Y ),
					Convert.ToInt32 ( rect.Width ),
					Convert.ToInt32 ( rect.Height ),
					radius, c );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle.
			/// </summary>
			/// <param name="x">The X coordinate of the rectangle to fillet.</param>
			/// <param name="y">The Y coordinate of the rectangle to fillet.</param>
			/// <param name="width">The width of the rectangle to fillet.</param>
			/// <param name="height">The height of the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <param name="c">A bitwise combination of the RectangleCorners enumeration that spciifies which corners are to be rounded.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( int x, int y, int width, int height, int radius, RectangleCorners c ) {
				return Create ( new Rectangle ( x, y, width, height ), radius, c );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle with all corners rounded.
			/// </summary>
			/// <param name="x">The X coordinate of the rectangle to fillet.</param>
			/// <param name="y">The Y coordinate of the rectangle to fillet.</param>
			/// <param name="width">The width of the rectangle to fillet.</param>
			/// <param name="height">The height of the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( int x, int y, int width, int height, int radius ) {
				return Create ( x, y, width, height, radius, RectangleCorners.All );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle.
			/// </summary>
			/// <param name="rect">The Rectangle structure that represents the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( Rectangle rect, int radius ) {
				return Create ( rect.X, rect.Y, rect.Width, rect.Height, radius );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle.
			/// </summary>
			/// <param name="rect">The RectangleF structure that represents the rectangle to fillet.</param>
			/// <param name="radius">The radius to use to draw the rectangle corners.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( RectangleF rect, int radius ) {
				return Create ( rect, radius, RectangleCorners.All );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle with all corners rounded and with a radius of 5 pixels on each corner.
			/// </summary>
			/// <param name="x">The X coordinate of the rectangle to fillet.</param>
			/// <param name="y">The Y coordinate of the rectangle to fillet.</param>
			/// <param name="width">The width of the rectangle to fillet.</param>
			/// <param name="height">The height of the rectangle to fillet.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( int x, int y, int width, int height ) {
				return Create ( x, y, width, height, 5 );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle with all corners rounded and with a radius of 5 pixels on each corner.
			/// </summary>
			/// <param name="rect">The Rectangle structure that represents the rectangle to fillet.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( Rectangle rect ) {
				return Create ( rect.X, rect.Y, rect.Width, rect.Height );
			}

			/// <summary>
			/// Creates a GraphicsPath representing a filleted rectangle with all corners rounded and with a radius of 5 pixels on each corner.
			/// </summary>
			/// <param name="rect">The RectangleF structure that represents the rectangle to fillet.</param>
			/// <returns></returns>
			public static GraphicsPath Create ( RectangleF rect ) {
				return Create ( rect, 5 );
			}

			#endregion
		}
	}
}

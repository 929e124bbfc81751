/*
 * Provides the resize grips drawn around a floor object. GrabHandles builds eight, four or two
 * edge and corner handles for one object, depending on the requested type. It answers hit tests,
 * cursor queries and painting by walking the handles in construction order, so where handles
 * overlap the first one listed wins. Each GrabHandle subclass fixes a point on the object's
 * outline, the cursor shown there and how a drag offset reshapes a rectangle; the base class turns
 * that point into a small square used both for hit testing and for painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement {

	public class GrabHandles {

		private GrabHandle[]	handles							=	new GrabHandle[0];
		private	GrabHandlesType	type;
		private	bool			isVisible						=	false;

		public
		GrabHandles(FloorObject floorObject, GrabHandlesType type)
		{
			this.type = type;

			// With no floor object, or with a type not in the switch such as None, handles stays
			// empty, so no handle is found or painted.
			if ( floorObject == null )
				return;

			switch (type) {
				case GrabHandlesType.EightPoint:
					handles = new GrabHandle[] {
						new GrabHandle.GrabHandleNW(floorObject)
					  , new GrabHandle.GrabHandleN (floorObject)
					  , new GrabHandle.GrabHandleNE(floorObject)
					  , new GrabHandle.GrabHandleE (floorObject)
					  , new GrabHandle.GrabHandleSE(floorObject)
					  , new GrabHandle.GrabHandleS (floorObject)
					  , new GrabHandle.GrabHandleSW(floorObject)
					  , new GrabHandle.GrabHandleW (floorObject)
					};
				break;
				case GrabHandlesType.FourPoint:
					// The four-point set keeps only the corners; the two-point set keeps just the
					// opposite NW and SE corners.
					handles = new GrabHandle[] {
						new GrabHandle.GrabHandleNW(floorObject)
					  , new GrabHandle.GrabHandleNE(floorObject)
					  , new GrabHandle.GrabHandleSE(floorObject)
					  , new GrabHandle.GrabHandleSW(floorObject)
					};
				break;
				case GrabHandlesType.TwoPoint:
					handles = new GrabHandle[] {
						new GrabHandle.GrabHandleNW(floorObject)
					  , new GrabHandle.GrabHandleSE(floorObject)
					};
				break;
			}
		}

		public
		GrabHandles()
			: this(null, GrabHandlesType.None)
		{}

		/// <summary>
		/// Matches on the runtime class name alone, for example "GrabHandleSE", since Type.Name of
		/// a nested class omits the enclosing class; the first match is returned, or null if none
		/// matches.
		/// </summary>
		public GrabHandle
		GetGrabHandle(string typeName) {
			foreach (GrabHandle handle in handles)
				if ( handle.GetType().Name == typeName )
					return handle;
			return null;
		}

		public GrabHandle
		GetGrabHandleContaining(Point p) {
			foreach (GrabHandle handle in handles)
				if ( handle.Contains(p) )
					return handle;
			return null;
		}

		public void
		OnPaint(Graphics g) {
			foreach (GrabHandle handle in handles)
       			handle.OnPaint(g);
		}

		public Cursor
		GetCursor(Point p) {
			GrabHandle handle = GetGrabHandleContaining(p);
			if ( handle != null )
				return handle.Cursor;
			else
				return Cursors.Default;
		}

		public bool
		Contains(Point p) {
			return GetGrabHandleContaining(p) == null ? false : true;
		}

		// properties
		public bool
		IsVisible {
			// OnPaint above does not consult this flag; callers check it before painting.
			get {return isVisible;}
			set {isVisible = value;}
		}

	} // GrabHandles



	public abstract class GrabHandle {

		public
		class GrabHandleNW : GrabHandle {
			public
			GrabHandleNW(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNWSE;}
			}

			protected override Point
			Position {
				get {return new Point(0, 0);}
			}

			/// <summary>
			/// Moves the top-left corner with the drag and shrinks by the same amount, so the right
			/// and bottom edges stay fixed. For example, (10,10,100,50) with delta (5,-3) gives
			/// (15,7,95,53): the right edge is still 110 and the bottom still 60. Nothing clamps
			/// the result, so dragging past the opposite edge yields a negative width or height.
			/// </summary>
			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Offset(
					delta.Width,
					delta.Height
					);
				rect.Width  -= delta.Width;
				rect.Height -= delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleN : GrabHandle {
			public
			GrabHandleN(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNS;}
		    }

			protected override Point
			Position {
				get {return new Point(floorObject.Width/2, 0);}
			}

			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Offset(
					0,
					delta.Height
					);
				rect.Height -= delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleNE : GrabHandle {
			public
			GrabHandleNE(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNESW;}
			}

			protected override Point
			Position {
				get {return new Point(floorObject.Width, 0);}
			}

			/// <summary>
			/// The top edge follows the drag vertically and the right edge follows it horizontally;
			/// the left and bottom edges stay put.
			/// </summary>
			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Offset(
					0,
					delta.Height
					);
				rect.Width  += delta.Width;
				rect.Height -= delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleE : GrabHandle {
			public
			GrabHandleE(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeWE;}
			}

			protected override Point
			Position {
				get {return new Point(floorObject.Width, floorObject.Height/2);}
			}

			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Width += delta.Width;
				return rect;
			}
		}

		public
		class GrabHandleSE : GrabHandle {
			public
			GrabHandleSE(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNWSE;}
			}

			protected override Point
			Position {
				get {return new Point(floorObject.Width, floorObject.Height);}
			}

			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Width  += delta.Width;
				rect.Height += delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleS : GrabHandle {
			public
			GrabHandleS(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNS;}
		    }

			protected override Point
			Position {
				get {return new Point(floorObject.Width/2, floorObject.Height);}
			}

			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Height += delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleSW : GrabHandle {
			public
			GrabHandleSW(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeNESW;}
			}

			protected override Point
			Position {
				get {return new Point(0, floorObject.Height);}
			}

			/// <summary>
			/// The left and bottom edges follow the drag; the top and right edges stay put.
			/// </summary>
			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				rect.Offset(
					delta.Width,
					0
					);
				rect.Width  -= delta.Width;
				rect.Height += delta.Height;
				return rect;
			}
		}

		public
		class GrabHandleW : GrabHandle {
			public
			GrabHandleW(FloorObject floorObject)
				: base(floorObject)
			{}

			public override Cursor
			Cursor {
				get {return Cursors.SizeWE;}
			}

			protected override Point
			Position {
				get {return new Point(0, floorObject.Height/2);}
			}

			public override
			Rectangle ResizeTo(Rectangle rect, Size delta) {
				// Logs the rectangle before and after the resize; the resize itself moves the left
				// edge and keeps the right edge fixed.
				Console.WriteLine(
					"pre-resize: {0}\t{1}\t::", 
					rect, delta
					);
				rect.Offset(
					delta.Width,
					0
					);
				rect.Width  -= delta.Width;
				Console.WriteLine(rect);
				return rect;
			}
		}

		// data
		protected FloorObject	floorObject;

		/// <summary>
		/// An offset from the object's top-left corner, in the same units as floorObject.Width and
		/// Height; for example, the S handle of a 100x40 object sits at (50,40).
		/// </summary>
		protected abstract Point Position {get;}
		public    abstract Cursor Cursor {get;}

		/// <summary>
		/// Receives the rectangle and the drag offset and returns the reshaped rectangle; Rectangle
		/// is a value type, so the caller's copy is left unchanged.
		/// </summary>
		public abstract Rectangle ResizeTo(Rectangle rect, Size delta);

		public
		GrabHandle(FloorObject floorObject) {
			this.floorObject = floorObject;
		}


		/// <summary>
		/// Starts as a zero-size rectangle at the handle point, then grows by the system frame
		/// border on every side and by one more pixel. With a 4x4 border, a handle at (50,40)
		/// covers (45,35,10,10).
		/// </summary>
		protected Rectangle
		GetBounds() {
			// Locate the location of the handle
			Rectangle bounds = new Rectangle();
			bounds.Location = floorObject.Bounds.Location;

			Point offset = Position;
			bounds.Offset(offset);

			// Add a grip-sized buffer around the handle
			bounds.Inflate(
				SystemInformation.FrameBorderSize
				);
				
			// Add two pixels for the left and top edges of the handle
			bounds.Inflate(1, 1);

			return bounds;
		}


		public virtual bool
		Contains(Point p) {
			return GetBounds().Contains(p);
		}

		public virtual void
		OnPaint(Graphics g) {
			// special grip drawing
			ControlPaint.DrawGrabHandle(
				g,
				GetBounds(),
				true,
				true
				);
		}
	} // GrabHandle
} // SeatingArrangement

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace SeatingArrangement
{
	public class ControlPrinter
	{
		private Size totalSize;
		private Rectangle pageMargins;
		private Point[] offsets;
		private PaintMethod paintMethod;
		private PageSettings pageSettings;
		protected int pageNumber = 0;
		private float zoomLevel = 1.0f;

		public ControlPrinter()
		{
			TotalSize = new Size(850, 1100);
		}

		public void PrintPreview()
		{
			try
			{
				PrintDocument document = new PrintDocument();
				document.BeginPrint += new PrintEventHandler(PrintDocument_BeginPrint);
				document.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
				// Mono's preview draws each page at PaperSize whatever Landscape says, so there a landscape page takes the turned paper instead.
				if (pageSettings != null && pageSettings.Landscape && Type.GetType("Mono.Runtime") != null)
				{
					pageSettings.PaperSize = new PaperSize(pageSettings.PaperSize.PaperName, pageSettings.PaperSize.Height, pageSettings.PaperSize.Width);
					pageSettings.Landscape = false;
				}
				if (pageSettings != null) document.DefaultPageSettings = pageSettings;

				PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog();
				printPreviewDialog.Document = document;
				printPreviewDialog.ClientSize = new Size(620, 480);
				ShowPrintPreviewDialog(printPreviewDialog);
				printPreviewDialog.Dispose();
				document.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString(), "Error While Trying To Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Shows a print preview whose Print button prints the previewed document. Mono's
		/// PrintPreviewDialog leaves that button (its tool bar's first, Tag 0) unimplemented, and
		/// its preview leaves the document's PrintController drawing to the preview, so there the
		/// button is handled here; the framework's own button already prints elsewhere.
		/// </summary>
		internal static void ShowPrintPreviewDialog(PrintPreviewDialog dialog)
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				foreach (Control control in dialog.Controls)
				{
					ToolBar toolBar = control as ToolBar;
					if (toolBar == null) continue;
					toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
					{
						if (!0.Equals(e.Button.Tag)) return;
						dialog.Document.PrintController = new MonoPrintController();
						dialog.Document.Print();
					};
				}
			}
			dialog.ShowDialog();
		}

		/// <summary>
		/// Mono's printer page places and sizes text as if its display units (1/100 inch) were
		/// points, 100/72 too large, while it draws lines right. In points, scaled from display
		/// units, and at a page scale that keeps a font's size, text and lines land as previewed.
		/// </summary>
		private class MonoPrintController : StandardPrintController
		{
			public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
			{
				Graphics g = base.OnStartPage(document, e);
				g.PageUnit = GraphicsUnit.Point;
				g.PageScale = 0.72f;
				g.Transform = new Matrix(0.72f, 0, 0, 0.72f, 0, 0);
				return g;
			}
		}

		public Size MarginSize 
		{
			get {return pageMargins.Size;}
		}

		public Point[] Offsets 
		{
			get {
				if (offsets == null) offsets = generatePrintingOffsets();
				return offsets;
			}
			set {offsets = value;}
		}

		public Rectangle PageMargins 
		{
			get {return pageMargins;}
			set {pageMargins = value;}
		}

		public PageSettings PageSettings 
		{
			get {return pageSettings;}
			set {pageSettings = value;}
		}

		public PaintMethod PaintMethod 
		{
			get {return paintMethod;}
			set {paintMethod = value;}
		}

		public Size TotalSize 
		{
			get { return totalSize; }
			set 
			{
				if (value.Width == 0 || value.Height == 0)
					throw new ApplicationException("both width and height must be larger than 0");

				totalSize = value; 
			}
		}

		public float ZoomLevel 
		{
			get {return this.zoomLevel;}
			set {this.zoomLevel = value;}
		}

		private void draw (Graphics g, Point ptOffset)
		{
			g.TranslateTransform(ptOffset.X, ptOffset.Y);

			if (paintMethod != null) paintMethod(g);

			g.TranslateTransform(-ptOffset.X, -ptOffset.Y);
		}

		private Point[] generatePrintingOffsets()
		{
			int countX = (int)Math.Ceiling((double)totalSize.Width/(double)MarginSize.Width);
			int countY = (int)Math.Ceiling((double)totalSize.Height/(double)MarginSize.Height);

			Point[] ptOffsets = new Point[countX*countY];
			for (int y=0; y < countY; y++)
			{
				for (int x=0; x < countX; x++)
				{
					ptOffsets[y*countX + x] = new Point(x*MarginSize.Width, y*MarginSize.Height);
				}
			}

			return ptOffsets;
		}

		protected void PrintDocument_BeginPrint(object sender, PrintEventArgs e) 
		{
			pageNumber = 0;
		}
 
		protected void PrintDocument_PrintPage(object sender, PrintPageEventArgs e) 
		{
			Graphics g = e.Graphics;

			if (PageMargins == Rectangle.Empty) PageMargins = new Rectangle(e.MarginBounds.Location, e.MarginBounds.Size);
			g.SetClip(PageMargins);

			Point ptOffset = new Point(-Offsets[pageNumber].X, -Offsets[pageNumber].Y);
			ptOffset.Offset(PageMargins.X, PageMargins.Y);
			
			this.draw(g, ptOffset);

			Pen pageMarginPen = new Pen(Color.LightGray);
			pageMarginPen.DashStyle = DashStyle.Dash;
			g.DrawRectangle(pageMarginPen, PageMargins.X, PageMargins.Y, PageMargins.Width - 1, PageMargins.Height - 1);
			g.DrawRectangle(Pens.Black, 0, 0, TotalSize.Width - 1, TotalSize.Height - 1);

			e.HasMorePages = pageNumber < Offsets.Length - 1;
			pageNumber++;

			pageMarginPen.Dispose();
		}
	}
}

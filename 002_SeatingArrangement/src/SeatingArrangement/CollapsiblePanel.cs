using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeatingArrangement
{
    /// <summary>
    /// A titled section of the task bar. Clicking the title collapses or expands the items below
    /// it; the panel's height follows, so sections docked under it move up or down.
    /// </summary>
    public class CollapsiblePanel : Panel
    {
        private const int HEADER_HEIGHT = 24;
        private const int ITEM_INDENT = 10;
        private const int ITEM_SPACING = 4;
        /// <summary>
        /// Gap below each section, in the parent's colour.
        /// </summary>
        private const int SECTION_SPACING = 8;

        private static readonly Color headerBackColor = Color.FromArgb(214, 223, 247);
        private static readonly Color headerForeColor = Color.FromArgb(33, 93, 198);
        private static readonly Color selectedHeaderBackColor = Color.FromArgb(33, 93, 198);
        private static readonly Color selectedHeaderForeColor = Color.White;

        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Panel pnlContent;

        private bool isCollapsed = false;
        private bool isSelected = false;
        /// <summary>
        /// Height of the items area: the items stacked below each other, with spacing above, below
        /// and between them.
        /// </summary>
        private int contentHeight = ITEM_SPACING;
        /// <summary>
        /// Width the items were last laid out for; only a change of width lays them out again.
        /// </summary>
        private int layoutWidth = 0;

        public event CollapseChangeDelegate CollapseChanged;

        public CollapsiblePanel()
        {
            InitializeComponent();
            this.updateHeight();
        }

        #region Public Properties
        public string Title
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Only the title shows while collapsed. A change raises CollapseChanged.
        /// </summary>
        public bool IsCollapsed
        {
            get { return this.isCollapsed; }
            set
            {
                if (this.isCollapsed != value)
                {
                    this.isCollapsed = value;
                    this.pnlContent.Visible = !value;
                    this.updateHeight();
                    this.lblTitle.Invalidate();
                    if (this.CollapseChanged != null) this.CollapseChanged(this, new CollapseChangeEventArgs(value));
                }
            }
        }

        /// <summary>
        /// A selected section shows its title highlighted.
        /// </summary>
        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                this.isSelected = value;
                this.lblTitle.BackColor = value ? selectedHeaderBackColor : headerBackColor;
                this.lblTitle.ForeColor = value ? selectedHeaderForeColor : headerForeColor;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds an item below the ones already in the section, as wide as the section.
        /// </summary>
        public void AddItem(Control item)
        {
            this.pnlContent.Controls.Add(item);
            this.layoutItems();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Stacks the items as wide as the section, each as tall as its text needs at that width
        /// (long texts wrap), and sets the section's height to fit.
        /// </summary>
        private void layoutItems()
        {
            int y = ITEM_SPACING;
            int width = this.pnlContent.ClientSize.Width - 2 * ITEM_INDENT;
            foreach (Control item in this.pnlContent.Controls)
            {
                item.Bounds = new Rectangle(ITEM_INDENT, y, width, item.GetPreferredSize(new Size(width, 0)).Height);
                y += item.Height + ITEM_SPACING;
            }
            this.contentHeight = y;
            this.updateHeight();
        }

        private void pnlContent_SizeChanged(object sender, EventArgs e)
        {
            if (this.pnlContent.ClientSize.Width != this.layoutWidth)
            {
                this.layoutWidth = this.pnlContent.ClientSize.Width;
                this.layoutItems();
            }
        }

        private void updateHeight()
        {
            this.Height = HEADER_HEIGHT + (this.isCollapsed ? 0 : this.contentHeight) + SECTION_SPACING;
        }

        private void lblTitle_Click(object sender, EventArgs e)
        {
            this.IsCollapsed = !this.IsCollapsed;
        }

        /// <summary>
        /// Draws the arrow at the right of the title: pointing up while expanded (click to
        /// collapse), down while collapsed.
        /// </summary>
        private void lblTitle_Paint(object sender, PaintEventArgs e)
        {
            int cx = this.lblTitle.Width - 14;
            int cy = HEADER_HEIGHT / 2;
            Point[] arrow;
            if (this.isCollapsed)
                arrow = new Point[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) };
            else
                arrow = new Point[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 2) };
            using (SolidBrush brush = new SolidBrush(this.lblTitle.ForeColor))
            {
                e.Graphics.FillPolygon(brush, arrow);
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlContent = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.BackColor = headerBackColor;
            this.lblTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = headerForeColor;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(6, 0, 24, 0);
            this.lblTitle.Size = new System.Drawing.Size(170, HEADER_HEIGHT);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.Click += new System.EventHandler(this.lblTitle_Click);
            this.lblTitle.Paint += new System.Windows.Forms.PaintEventHandler(this.lblTitle_Paint);
            // pnlContent
            this.pnlContent.BackColor = System.Drawing.Color.White;
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.TabIndex = 1;
            this.pnlContent.SizeChanged += new System.EventHandler(this.pnlContent_SizeChanged);
            // CollapsiblePanel
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.lblTitle);
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, SECTION_SPACING);
            this.Size = new System.Drawing.Size(170, HEADER_HEIGHT + SECTION_SPACING);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

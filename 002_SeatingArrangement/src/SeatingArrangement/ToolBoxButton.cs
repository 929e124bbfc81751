using System.Windows.Forms;
using System.Drawing;

namespace SeatingArrangement
{
    /// <summary>
    /// Derives from <see cref="ToolStripButton"/> and represents a button found on a tool box,
    /// a <see cref="ToolBoxBase"/>.
    /// </summary>
    public class ToolBoxButton : ToolStripButton
    {
        /// <summary>
        /// Creates a new instance of ToolBoxButton.
        /// </summary>
        public ToolBoxButton(ToolBoxTools tool)
        {
            // AutoSize is off so that the fixed 36 by 36 size is kept and every tool button has
            // the same square shape.
            this.AutoSize = false;
            this.Size = new Size(36, 36);
            this.DisplayStyle = ToolStripItemDisplayStyle.Image;
            // 1 above and 2 below give each button 39 of vertical space in the strip.
            this.Margin = new Padding(0, 1, 0, 2);
            // The tool is stored in Tag, and ToolBoxTool casts it back, so a Tag set to anything
            // else will make that cast throw.
            this.Tag = tool;
        }
        /// <summary>
        /// Creates a new instance of ToolBoxButton.
        /// </summary>
        public ToolBoxButton() : this(ToolBoxTools.None) { }

        /// <summary>
        /// Gets the associated <see cref="ToolBoxTools">ToolBox</see> tool.
        /// </summary>
        public ToolBoxTools ToolBoxTool
        {
            // Unboxing needs the Tag to hold exactly a ToolBoxTools value, and a null Tag also
            // throws here.
            get { return (ToolBoxTools)this.Tag; }
        }
    }
}

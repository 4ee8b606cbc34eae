// Stand-in for the XPTable control, written for this project from its callers:
// a plain small working replacement. Header renderers.

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using XPTable.Models;

namespace XPTable.Renderers
{
    /// <summary>Base type of the renderers Table.HeaderRenderer accepts.</summary>
    public abstract class HeaderRenderer
    {
        internal HeaderRenderer()
        {
        }

        /// <summary>Paints one column header (or the empty area after the last column).</summary>
        internal abstract void Paint(Graphics g, Rectangle bounds, string text, ColumnAlignment alignment, Font font);
    }

    /// <summary>Paints headers with a vertical gradient from StartColor to EndColor.</summary>
    public class GradientHeaderRenderer : HeaderRenderer
    {
        public GradientHeaderRenderer()
        {
            StartColor = Color.White;
            EndColor = Color.Gainsboro;
            ForeColor = SystemColors.ControlText;
        }

        public Color StartColor { get; set; }

        public Color EndColor { get; set; }

        public Color ForeColor { get; set; }

        internal override void Paint(Graphics g, Rectangle bounds, string text, ColumnAlignment alignment, Font font)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
                return;

            // The brush is one pixel larger on each side so GDI+ does not wrap the end colour
            // round to the first line.
            Rectangle brushBounds = new Rectangle(bounds.X, bounds.Y - 1, bounds.Width, bounds.Height + 2);
            using (LinearGradientBrush brush = new LinearGradientBrush(brushBounds, StartColor, EndColor, LinearGradientMode.Vertical))
                g.FillRectangle(brush, bounds);

            using (Pen pen = new Pen(ControlPaint.Dark(EndColor)))
            {
                g.DrawLine(pen, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
                g.DrawLine(pen, bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
            }

            if (string.IsNullOrEmpty(text))
                return;

            Rectangle textBounds = Rectangle.Inflate(bounds, -4, 0);
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                format.Alignment = alignment.ToStringAlignment();
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, textBounds, format);
            }
        }
    }
}

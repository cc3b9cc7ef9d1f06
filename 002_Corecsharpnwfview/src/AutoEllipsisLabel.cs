/*
 * Draws the text over a transparent background across the whole control with no padding. Text that
 * does not fit is cut at a word and ended with an ellipsis.
 */
using System.Drawing;
using System.Windows.Forms;

internal class AutoEllipsisLabel : TransparentLabel
{
    protected override void OnPaint(PaintEventArgs paintEventArgs)
    {
        Color foreColor = ForeColor;
        int height = Height;
        Rectangle zeroER = new Rectangle(0, 0, Width, height);
        Font font = Font;
        string text = Text;
        TextRenderer.DrawText(paintEventArgs.Graphics, text, font, zeroER, foreColor, TextFormatFlags.WordEllipsis | TextFormatFlags.NoPadding);
    }
}

using System.Drawing;
using System.Windows.Forms;

internal class NoPaddingLabel : Label
{
    /// <summary>
    /// Draws text from the top-left with no padding, and wraps words within the clip width and the
    /// full control height.
    /// </summary>
    protected override void OnPaint(PaintEventArgs paintEventArgs)
    {
        Color foreColor = ForeColor;
        int height = Height;
        Rectangle clipRectangle = paintEventArgs.ClipRectangle;
        // Width comes from the clip rectangle rather than the control, so a partial repaint lays
        // text out in a narrower box.
        Rectangle zeroER = new Rectangle(0, 0, clipRectangle.Width, height);
        Font font = Font;
        string text = Text;
        TextRenderer.DrawText(paintEventArgs.Graphics, text, font, zeroER, foreColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
    }
}

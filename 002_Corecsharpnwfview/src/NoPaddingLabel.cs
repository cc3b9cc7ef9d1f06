using System.Drawing;
using System.Windows.Forms;

internal class NoPaddingLabel : Label
{
    /// <summary>
    /// Draws text from the top-left with no padding, and wraps words within the control's width and
    /// height, also when only part of the label is repainted.
    /// </summary>
    protected override void OnPaint(PaintEventArgs paintEventArgs)
    {
        Color foreColor = ForeColor;
        int height = Height;
        Rectangle zeroER = new Rectangle(0, 0, Width, height);
        Font font = Font;
        string text = Text;
        TextRenderer.DrawText(paintEventArgs.Graphics, text, font, zeroER, foreColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
    }
}

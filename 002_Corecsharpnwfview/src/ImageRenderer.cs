/*
 * Draws a source image into a destWidth by destHeight area at the graphics origin as a nine-part
 * border. The four margin-sized corners are copied unstretched, the top and bottom edges stretch
 * only horizontally, the left and right edges stretch only vertically, and the centre stretches
 * both ways. For a 30x30 source with 10-pixel margins drawn at 100x50, the top edge source
 * (10,0,10,10) lands at (10,0,80,10) and the centre (10,10,10,10) lands at (10,10,80,30). Margins
 * are expected to fit in both source and destination, or the computed widths or heights turn
 * negative.
 */
using System.Drawing;

internal class ImageRenderer
{
	public static void drawBorderImage(Graphics g, Image sourceImage, int destWidth, int destHeight, int marginLeft, int marginRight, int marginTop, int marginBottom)
	{
		// Corners use the overload that takes only a destination point, so they keep their source
		// size.
		Rectangle r = new Rectangle(0, 0, marginLeft, marginTop);
		g.DrawImage(sourceImage, 0, 0, r, GraphicsUnit.Pixel);
		Rectangle r2 = new Rectangle(sourceImage.Width - marginRight, 0, marginRight, marginTop);
		int num = destWidth - marginRight;
		g.DrawImage(sourceImage, num, 0, r2, GraphicsUnit.Pixel);
		Rectangle r3 = new Rectangle(0, sourceImage.Height - marginBottom, marginLeft, marginBottom);
		int num2 = destHeight - marginBottom;
		g.DrawImage(sourceImage, 0, num2, r3, GraphicsUnit.Pixel);
		int x = sourceImage.Height - marginBottom;
		int x2 = sourceImage.Width - marginRight;
		Rectangle r4 = new Rectangle(x2, x, marginRight, marginBottom);
		g.DrawImage(sourceImage, num, num2, r4, GraphicsUnit.Pixel);
		// num3 and num4 are the destination's inner width and height, and every stretched part
		// below reuses them.
		Rectangle r5 = new Rectangle(marginLeft, 0, sourceImage.Width - marginLeft - marginRight, marginTop);
		int num3 = destWidth - marginLeft - marginRight;
		Rectangle r6 = new Rectangle(marginLeft, 0, num3, marginTop);
		g.DrawImage(sourceImage, r6, r5, GraphicsUnit.Pixel);
		int x3 = sourceImage.Width - marginLeft - marginRight;
		int y = sourceImage.Height - marginBottom;
		Rectangle r7 = new Rectangle(marginLeft, y, x3, marginBottom);
		Rectangle r8 = new Rectangle(marginLeft, num2, num3, marginBottom);
		g.DrawImage(sourceImage, r8, r7, GraphicsUnit.Pixel);
		Rectangle r9 = new Rectangle(0, marginTop, marginLeft, sourceImage.Height - marginTop - marginBottom);
		int num4 = destHeight - marginTop - marginBottom;
		Rectangle r10 = new Rectangle(0, marginTop, marginLeft, num4);
		g.DrawImage(sourceImage, r10, r9, GraphicsUnit.Pixel);
		int y2 = sourceImage.Height - marginTop - marginBottom;
		int x4 = sourceImage.Width - marginRight;
		Rectangle r11 = new Rectangle(x4, marginTop, marginRight, y2);
		Rectangle r12 = new Rectangle(num, marginTop, marginRight, num4);
		g.DrawImage(sourceImage, r12, r11, GraphicsUnit.Pixel);
		int height = sourceImage.Height - marginTop - marginBottom;
		int width = sourceImage.Width - marginLeft - marginRight;
		Rectangle r13 = new Rectangle(marginLeft, marginTop, width, height);
		Rectangle r14 = new Rectangle(marginLeft, marginTop, num3, num4);
		g.DrawImage(sourceImage, r14, r13, GraphicsUnit.Pixel);
	}
}

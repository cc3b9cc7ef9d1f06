/*
 * Draws its image with a half-pixel offset and nearest-neighbour interpolation, so scaled images
 * keep hard pixel edges.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

class SimplePictureBox : PictureBox
{
  protected override void OnPaint(PaintEventArgs pe)
  {
    pe.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
    pe.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
    base.OnPaint(pe);
  }
}

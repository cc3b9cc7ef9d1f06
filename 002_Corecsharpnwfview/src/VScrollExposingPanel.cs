/*
 * A panel that reports whether its vertical scrollbar is active. It also stops auto-scrolling to a
 * focused child whose parent's Text is "HelpLayoutPanel".
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal class VScrollExposingPanel : Panel
{
    public VScrollExposingPanel()
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool isScrollingVertically()
    {
        return VScroll;
    }

    protected override Point ScrollToControl(Control activeControl)
    {
        string text = "HelpLayoutPanel";
        // For such a child it returns the current display location, so the panel stays where it is
        // instead of scrolling to the child.
        if (activeControl.Parent.Text == text)
        {
            Rectangle displayRectangle = DisplayRectangle;
            Point location = displayRectangle.Location;
            GC.KeepAlive(this);
            return location;
        }
        return base.ScrollToControl(activeControl);
    }
}

/*
 * A panel that serves as a ControlContainer. It adds children at the front of the z-order and
 * passes bounds through native RECT pointers that hold edges rather than sizes. The constructor
 * takes a resource background color only when a native flag byte is zero.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal partial class TopPanel : Panel, ControlContainer
{
    protected ControlContainer container;

    public unsafe TopPanel(ControlContainer container)
    {
        // If any step below throws, the finally block disposes the partly built panel.
        bool flag = false;
        try
        {
            this.container = container;
            Text = "TopPanel";
            ImageFetcher imageFetcher = new ImageFetcher();
            // When the byte at Module1.baj is zero, BackColor comes from ImageFetcher's resource
            // color; otherwise the panel keeps its default color.
            if (*(byte*)Module1.baj == 0)
            {
                Color backgroundColorFromResource = imageFetcher.getBackgroundColorFromResource();
                BackColor = backgroundColorFromResource;
            }
            GC.KeepAlive(this);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                Dispose(disposing: true);
            }
        }
    }

    public virtual void addControl(Control control)
    {
        Controls.Add(control);
        // Index 0 is the front of the z-order, so the newest control draws above earlier ones
        // until NativeHelpers.sendChildGroupBoxesToBack reorders the collection.
        Controls.SetChildIndex(control, 0);
        NativeHelpers.sendChildGroupBoxesToBack(Controls);
        GC.KeepAlive(this);
    }

    public virtual void removeControl(Control control)
    {
        Controls.Remove(control);
        GC.KeepAlive(this);
    }

    public virtual Control.ControlCollection getControlCollection()
    {
        return Controls;
    }
}

internal partial class TopPanel
{
    public virtual unsafe void moveControl(Control control, tagRECT* box)
    {
        // Width and height are derived from the edges: left 10, right 110, top 5, bottom 25 gives
        // a 100 × 20 box at 10,5.
        control.SetBounds(box->left, box->top, box->right - box->left, box->bottom - box->top);
    }

    public virtual unsafe void getControlRect(Control control, tagRECT* box)
    {
        // Writes the edges back in the same right and bottom form that moveControl reads.
        box->left = control.Left;
        box->top = control.Top;
        box->right = control.Right;
        box->bottom = control.Bottom;
    }
}

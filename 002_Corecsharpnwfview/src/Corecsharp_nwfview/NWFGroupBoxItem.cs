/*
 * Wraps a WinForms GroupBox as a screen item that the container places through addToContainer,
 * getRect and move; getTrueDimensions reports the box's current size from a zero origin.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Windows.Forms;

    internal class NWFGroupBoxItem : NWFViewItem
    {
        public unsafe NWFGroupBoxItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            // A failed GroupBox construction disposes the base before the exception propagates.
            try
            {
                this.control = new GroupBox();
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        public override void addToContainer(ControlContainer container)
        {
            this.container = container;
            container.addControl(this.control);
            GC.KeepAlive(this);
        }

        public override void removeFromContainer()
        {
            // removeFromContainer nulls the container, so getRect and move after it throw until
            // the item is added again.
            this.container.removeControl(this.control);
            this.container = null;
        }

        public override unsafe void getRect(tagRECT* box)
        {
            this.container.getControlRect(this.control, box);
            GC.KeepAlive(this);
        }

        public override unsafe void move(tagRECT* box)
        {
            this.container.moveControl(this.control, box);
            GC.KeepAlive(this);
        }

        public override unsafe void getTrueDimensions(tagRECT* dimensions)
        {
            dimensions->left = 0;
            dimensions->top = 0;
            // Right and bottom are the current width and height, so the rectangle follows any move
            // that resized the box.
            dimensions->right = this.control.Width;
            dimensions->bottom = this.control.Height;
            GC.KeepAlive(this);
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private GroupBox control;
        private string text;
    }
}

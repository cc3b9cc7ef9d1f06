/*
 * Wraps an image button as a screen item that is sized by the button's normal image and placed
 * through the container set by addToContainer; it wires no click handler of its own.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Windows.Forms;

    internal class NWFNamesWidgetItem : NWFViewItem
    {
        public unsafe NWFNamesWidgetItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new GraphicButton();
                // TabStop false keeps the button out of the Tab order.
                this.control.TabStop = false;
                GC.KeepAlive(this);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    // If the button can't be created, the base is disposed before the exception
                    // propagates.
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

        public override int measureWidth()
        {
            // The size is the bitmap's, not the control's, so a resized button still measures as
            // its normal image.
            int width = this.control.normalImage.Width;
            GC.KeepAlive(this);
            return width;
        }

        public override int measureHeight(int desiredLines)
        {
            int height = this.control.normalImage.Height;
            GC.KeepAlive(this);
            return height;
        }

        public override unsafe void getTrueDimensions(tagRECT* dimensions)
        {
            // The reported rectangle starts at 0,0 and spans the normal image; e.g. a 24x24 image
            // gives right 24 and bottom 24.
            dimensions->left = 0;
            dimensions->top = 0;
            dimensions->right = this.control.normalImage.Width;
            dimensions->bottom = this.control.normalImage.Height;
            GC.KeepAlive(this);
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private GraphicButton control;
    }
}

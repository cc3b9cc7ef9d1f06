/*
 * Wraps a SimpleLine control as a screen item whose colour and thickness come from the screen
 * template in initializeControl; like the other items it is placed through the container set by
 * addToContainer.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    internal class NWFSimpleLineItem : NWFViewItem
    {
        public unsafe NWFSimpleLineItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new CoreCsharpControls.SimpleLine();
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

        public override unsafe void initializeControl()
        {
            base.initializeControl();
            int controlLineColor = this.screenTemplateItem->controlLineColor;
            // A template colour of 0 means the system ControlDark colour, so transparent black
            // can't be chosen explicitly.
            if (controlLineColor == 0)
            {
                this.control.LineColor = SystemColors.ControlDark;
            }
            else
            {
                // Any other value is read as 0xAARRGGBB, so the alpha must be in the top byte;
                // e.g. 0xFF0000FF is opaque blue.
                this.control.LineColor = Color.FromArgb(controlLineColor);
            }
            this.control.LineThickness = this.screenTemplateItem->controlLineThickness;
            // TabStop false keeps the line out of keyboard navigation.
            this.control.TabStop = false;
            GC.KeepAlive(this);
        }

        public override void addToContainer(ControlContainer container)
        {
            this.container = container;
            container.addControl(this.control);
            GC.KeepAlive(this);
        }

        public override void removeFromContainer()
        {
            // Nulling the container makes later getRect and move calls throw until the item is
            // added again.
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

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private CoreCsharpControls.SimpleLine control;
    }
}

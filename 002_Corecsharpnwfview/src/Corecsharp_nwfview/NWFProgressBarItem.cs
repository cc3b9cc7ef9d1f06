/*
 * Wraps a WinForms ProgressBar as a screen item. initializeControl takes the maximum from the
 * screen template; the engine then moves the bar with setProgressPosition and reads it back with
 * the getters. Placement goes through the container set by addToContainer.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Windows.Forms;

    internal class NWFProgressBarItem : NWFViewItem
    {
        public unsafe NWFProgressBarItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new ProgressBar();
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
            // The maximum comes from the template's nMaxBarValue; AutoSize is switched off so the
            // bar keeps its laid-out size.
            this.setProgressMax(this.screenTemplateItem->nMaxBarValue);
            this.control.AutoSize = false;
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

        public override void setProgressMax(int max)
        {
            this.control.Maximum = max;
            GC.KeepAlive(this);
        }

        public override int getProgressMax()
        {
            int maximum = this.control.Maximum;
            GC.KeepAlive(this);
            return maximum;
        }

        public override void setProgressPosition(int position)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // with the default Minimum of 0 a position must lie in 0..max; e.g. with max 100, 101
            // throws.
            this.control.Value = position;
            GC.KeepAlive(this);
        }

        public override int getProgressPosition()
        {
            int num = this.control.Value;
            GC.KeepAlive(this);
            return num;
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private ProgressBar control;
    }
}

/*
 * A date field shown as an image button that pops up a month calendar beneath itself when clicked.
 * Its size comes from the button's normalImage, not from any layout. Placement goes through the
 * container set by addToContainer. The calendar popup is built on the first click and reused
 * afterwards.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Windows.Forms;

    internal partial class NWFDateWidgetItem : NWFViewItem
    {
        public unsafe NWFDateWidgetItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new GraphicButton();
                // TabStop false keeps the button out of the keyboard Tab order.
                this.control.TabStop = false;
                this.popup = null;
                this.control.Click += new EventHandler(this.handleClick);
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
            // Width and height both come from the button's normal image, so the item takes its
            // bitmap's size whatever the template asks.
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
            dimensions->left = 0;
            dimensions->top = 0;
            dimensions->right = this.control.normalImage.Width;
            dimensions->bottom = this.control.normalImage.Height;
            GC.KeepAlive(this);
        }

        public void handleClick(object sender, EventArgs e)
        {
            // Only the first click builds the popup, so setCurrentDateSelection runs once and
            // later clicks show the calendar as it was left.
            if (this.popup == null)
            {
                this.popup = new ToolStripDropDown();
                this.popup.AutoClose = true;
                // Empty margins and padding on the drop-down and its host let the calendar fill
                // the popup edge to edge.
                this.popup.Margin = Padding.Empty;
                this.popup.Padding = Padding.Empty;
                MonthCalendar control = new MonthCalendar();
                this.setCurrentDateSelection(control);
                control.DateSelected += new DateRangeEventHandler(this.handleDateSelection);
                ToolStripControlHost item = new ToolStripControlHost(control);
                item.Margin = Padding.Empty;
                item.Padding = Padding.Empty;
                this.popup.Items.Add(item);
            }
            ToolStripDropDown popup = this.popup;
            // Offset (0, Height) shows the popup directly under the button, aligned with its left
            // edge; AutoClose hides it again when focus leaves.
            popup.Show(this.control, 0, this.control.Height);
            GC.KeepAlive(this);
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private GraphicButton control;
        private ToolStripDropDown popup;
    }
}

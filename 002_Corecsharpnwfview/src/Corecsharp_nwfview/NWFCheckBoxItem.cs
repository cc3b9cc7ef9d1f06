/*
 * Wraps a WinForms CheckBox as a screen item whose text and checked state pass straight through to
 * the box. Placement goes through the container stored by addToContainer: getRect and move forward
 * to it, and once removeFromContainer nulls it they would throw until the item is added again.
 * measureHeight sizes the box by fitting its text into the box's width less the glyph and margins
 * that getLabelPadding works out, then adding a fixed allowance.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class NWFCheckBoxItem : NWFViewItem
    {
        public unsafe NWFCheckBoxItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            // If creating the box throws, flag stays false and the finally block disposes the base
            // before the exception leaves the constructor.
            try
            {
                this.control = new CheckBox();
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
            // KeepAlive holds this item reachable until the container call has returned.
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

        public Size getLabelPadding()
        {
            Graphics graphics = this.control.CreateGraphics();
            string text = this.control.Text;
            Size measured = TextRenderer.MeasureText(graphics, text, this.control.Font);
            if (graphics != null)
            {
                graphics.Dispose();
            }
            Size proposedSize = measured;
            // Doubling the width lets the box lay the text out on one line, so the preferred size
            // minus the bare text size is only the glyph and margins; e.g. text 40x15 with a
            // preferred size of 58x17 gives padding 18x2.
            proposedSize.Width = proposedSize.Width * 2;
            Size size2 = this.control.GetPreferredSize(proposedSize);
            Size size3 = measured;
            Size size4 = size2 - size3;
            GC.KeepAlive(this);
            return size4;
        }

        public override int measureHeight(int desiredLines)
        {
            Graphics graphics = this.control.CreateGraphics();
            string text = this.control.Text;
            if (0 == text.Length)
            {
                // An empty label is measured as one character so the box still gets one line's
                // height.
                text = "M";
            }
            SizeF ef = this.control.Size;
            // The text is fitted to the box's width less padding, then the padding is added back
            // and 8 more; e.g. a text height of 15 plus padding 2 gives 17, returned as 25.
            ef -= this.getLabelPadding();
            SizeF ef2 = graphics.MeasureString(text, this.control.Font, ef);
            graphics.Dispose();
            ef2 += this.getLabelPadding();
            int num = ((int) ef2.Height) + 8;
            GC.KeepAlive(this);
            return num;
        }

        public override unsafe void setText(std.cp* text)
        {
            this.control.Text = StringConverter.convert(text);
            this.control.Invalidate();
            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool getState()
        {
            bool @checked = this.control.Checked;
            GC.KeepAlive(this);
            return @checked;
        }

        public override void setState([MarshalAs(UnmanagedType.U1)] bool value)
        {
            this.control.Checked = value;
            GC.KeepAlive(this);
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private CheckBox control;
    }
}

/*
 * Wraps a WinForms RadioButton as a screen item and keeps radio groups by the item's group string
 * rather than by WinForms parenting. setState walks every control in the container, unchecks each
 * radio whose Tag item has the same group, then sets this button. measureWidth sizes the item as
 * its text plus the circle and margins found by getLabelPadding. Placement goes through the
 * container set by addToContainer.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal class NWFRadioButtonItem : NWFViewItem
    {
        public unsafe NWFRadioButtonItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new RadioButton();
                this.control.TabStop = true;
                // setState and the form's Tab handling find the item, and its group, from the button.
                this.control.Tag = this;
                GC.KeepAlive(this);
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
            Graphics graphics = this.control.CreateGraphics();
            string text = this.control.Text;
            SizeF ef = graphics.MeasureString(text, this.control.Font);
            SizeF ef3 = this.getLabelPadding();
            // The padding is added to the text size and the sum is truncated, not rounded; e.g.
            // text 52.6 wide plus 18 padding gives 70.
            ef += ef3;
            if (graphics != null)
            {
                graphics.Dispose();
            }
            int width = (int) ef.Width;
            GC.KeepAlive(this);
            return width;
        }

        public override unsafe void setText(std.cp* text)
        {
            this.control.Text = StringConverter.convert(text);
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
            string group = this.group;
            // Groups compare with string ==, so two items whose group is null count as one group;
            // radios without an item in Tag are skipped.
            foreach (Control control2 in this.container.getControlCollection())
            {
                RadioButton button = control2 as RadioButton;
                if (button != null && button.Tag != null)
                {
                    NWFRadioButtonItem item = button.Tag as NWFRadioButtonItem;
                    if (item != null && item.group == group)
                    {
                        // This button is unchecked too, so setState(false) leaves the whole group
                        // clear.
                        button.Checked = false;
                    }
                }
            }
            this.control.Checked = value;
            GC.KeepAlive(this);
        }

        public string getGroup()
        {
            return this.group;
        }

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        private Size getLabelPadding()
        {
            Graphics graphics = this.control.CreateGraphics();
            string text = this.control.Text;
            Size measured = TextRenderer.MeasureText(graphics, text, this.control.Font);
            if (graphics != null)
            {
                graphics.Dispose();
            }
            Size proposedSize = measured;
            // Doubling the width keeps the text on one line, so the preferred size minus the text
            // size leaves only the circle and margins.
            proposedSize.Width = proposedSize.Width * 2;
            Size size2 = this.control.GetPreferredSize(proposedSize);
            Size size3 = measured;
            Size size4 = size2 - size3;
            GC.KeepAlive(this);
            return size4;
        }

        private RadioButton control;
        private string group;
    }
}

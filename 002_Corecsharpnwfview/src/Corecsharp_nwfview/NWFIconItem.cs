/*
 * Shows one standard system icon in a Label. initializeControl reads the icon id from the screen
 * template, maps it to a SystemIcons icon and stores a square copy, scaled to a system-metric
 * size, as the label's image. getTrueDimensions then reports that image's size, so it needs
 * initializeControl to have run first. Placement goes through the container set by addToContainer.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal partial class NWFIconItem : NWFViewItem
    {
        public unsafe NWFIconItem(NWFView* view, ScreenTemplateItem* sti) : base(view, sti)
        {
            bool flag = false;
            try
            {
                this.control = new Label();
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

        public override System.Windows.Forms.Control getControl()
        {
            return this.control;
        }

        public override unsafe void initializeControl()
        {
            // Base initialization runs before the image is set, and AutoSize is turned off
            // afterwards so the label keeps the size the layout gives it.
            base.initializeControl();
            int iconId = this.screenTemplateItem->controlDrawIconID;
            Icon icon = this.loadIcon(iconId);
            this.control.Image = this.convertIconToScaledBitmap(icon);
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

        public override unsafe void getTrueDimensions(tagRECT* dimensions)
        {
            dimensions->left = 0;
            dimensions->top = 0;
            dimensions->right = this.control.Image.Width;
            dimensions->bottom = this.control.Image.Height;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The ids are the Windows standard icons, IDI_APPLICATION (32512) to IDI_SHIELD (32518).
        /// </summary>
        protected Icon loadIcon(int iconId)
        {
            switch (iconId)
            {
                case 32513: return SystemIcons.Error;
                case 32514: return SystemIcons.Question;
                case 32515: return SystemIcons.Warning;
                case 32516: return SystemIcons.Information;
                case 32517: return SystemIcons.WinLogo;
                case 32518: return SystemIcons.Shield;
                // Any id not listed, 32512 included, falls back to the application icon rather
                // than failing.
                default: return SystemIcons.Application;
            }
        }

        protected Bitmap convertIconToScaledBitmap(Icon icon)
        {
            Bitmap image = icon.ToBitmap();
            // The same metric sizes both sides, so the bitmap is square; e.g. a metric of 32 gives
            // a 32x32 image whatever the icon's own size.
            int height = GetSystemMetrics(12);
            int num2 = GetSystemMetrics(12);
            Bitmap bitmap2 = new Bitmap(image, num2, height);
            // Only the intermediate bitmap is disposed; the icon itself is not disposed here.
            image.Dispose();
            GC.KeepAlive(this);
            return bitmap2;
        }

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int index);

        private Label control;
        private string text;
    }
}

/*
 * A context menu whose items carry integer ids. addMenuItem builds each item in the program's
 * system font at 12 points and wires it to menuItemClick. menuItemClick turns a click into a
 * MenuClick event carrying the item's id and the strip's event prefix. Handlers subscribe through
 * synchronized add and remove accessors.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    internal class NWFContextMenuStrip : ContextMenuStrip
    {
        public NWFContextMenuStrip(string eventPrefix)
        {
            bool flag = false;
            try
            {
                this.itemsById = new Hashtable();
                this.AutoClose = true;
                this.eventPrefix = eventPrefix;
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

        public NWFContextMenuStrip()
        {
            bool flag = false;
            try
            {
                this.itemsById = new Hashtable();
                this.AutoClose = true;
                // Without a prefix the strip sends an empty string, not null.
                this.eventPrefix = "";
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

        public unsafe void addMenuItem(string text, int id)
        {
            ToolStripMenuItemWithId item = new ToolStripMenuItemWithId(id, text, new EventHandler(this.menuItemClick));
            item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            ProgramFontAndColorChoices* choicesPtr1 = NWFViewGlobals.getProgramFontAndColorChoices();
            std.cp* acp1 = &choicesPtr1->sysFontName;
            // The first font takes its family from the program's font choices; the second rebuilds
            // it from the resulting Name and Style, again at 12 points.
            item.Font = new Font(StringConverter.convert(acp1), 12f, item.Font.Style);
            item.Font = new Font(item.Font.Name, 12f, item.Font.Style);
            this.Items.Add(item);
            // Hashtable.Add throws on a repeated id, and by then the item is already in Items.
            this.itemsById.Add(id, item);
            GC.KeepAlive(this);
        }

        public void menuItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItemWithId withId = sender as ToolStripMenuItemWithId;
            // Clicks from any other kind of item are ignored.
            if (withId != null)
            {
                this.raise_MenuClick(this, new MenuClickEventArgs(withId.getId(), this.eventPrefix));
            }
        }

        public event MenuClickEventHandler MenuClick
        {
            // Synchronized locks on this strip, so adding and removing handlers from two threads
            // cannot lose one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.menuClickHandler = (MenuClickEventHandler)Delegate.Combine(this.menuClickHandler, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.menuClickHandler = (MenuClickEventHandler)Delegate.Remove(this.menuClickHandler, value);
                GC.KeepAlive(this);
            }
        }

        protected void raise_MenuClick(object value0, MenuClickEventArgs value1)
        {
            // Copying the delegate first means a handler removed after the null check still leaves
            // a non-null list to call.
            MenuClickEventHandler click = this.menuClickHandler;
            if (click != null)
            {
                click(value0, value1);
            }
        }

        private MenuClickEventHandler menuClickHandler;
        private Hashtable itemsById;
        private string eventPrefix;
    }
}

/*
 * Builds and drives the main window's menu bar. addMenu adds top-level menus and addMenuItem adds
 * id-carrying items under them, all registered in one itemsById table so later calls can enable,
 * check or retitle an item by id. A click on an item goes through menuClick to the view's
 * menuChosen with the item's id. Each activation of a strip given to setMenuStrip reruns
 * updateEditMenu, so the edit commands match the current item. Menus go to whichever strip is
 * current: the one built in the constructor or the last one passed to setMenuStrip.
 */
namespace Corecsharp_nwfview
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    internal partial class NWFMenu
    {
        public unsafe NWFMenu(NWFView* view)
        {
            this.view = view;
            System.Drawing.Font font;
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            font = this.menuStrip.Font;
            // The strip's default font is rebuilt one point larger in the same family and style.
            System.Drawing.Font font1 = new System.Drawing.Font(font.FontFamily, font.Size + 1, font.Style);
            this.menuStrip.Font = font1;
            this.itemsById = new System.Collections.Hashtable();
        }

        public System.Windows.Forms.MenuStrip getMenuStrip()
        {
            return this.menuStrip;
        }

        public void setMenuStrip(System.Windows.Forms.MenuStrip menuStrip)
        {
            // Only a strip passed here gets the MenuActivate hook; the one made in the constructor
            // never runs updateEditMenu.
            this.menuStrip = menuStrip;
            System.EventHandler handler = new System.EventHandler(this.menuActivate);
            menuStrip.MenuActivate += handler;
            GC.KeepAlive(this);
        }

        public int getHeight()
        {
            int height = menuStrip.Height;
            GC.KeepAlive(this);
            return height;
        }

        public void enableMenu(int subMenuPosition, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            // A position past the last top-level menu is ignored.
            if (subMenuPosition < menuStrip.Items.Count)
            {
                this.menuStrip.Items[subMenuPosition].Enabled = enabled;
            }
            GC.KeepAlive(this);
        }

        public void enableMenuItem(int subMenuItem, [MarshalAs(UnmanagedType.U1)] bool enabled)
        {
            // Top-level menus from addMenu are plain ToolStripMenuItems, so the cast yields null
            // for their ids, and this method, changeMenuItemText and checkMenuItem leave them
            // unchanged; an unknown id also comes back null from the Hashtable.
            ToolStripMenuItemWithId withId = this.getItemById(subMenuItem) as ToolStripMenuItemWithId;
            if (withId != null)
            {
                withId.Enabled = enabled;
            }
            GC.KeepAlive(this);
        }

        public unsafe void changeMenuItemText(int subMenuItem, std.cp* text)
        {
            ToolStripMenuItemWithId withId = this.getItemById(subMenuItem) as ToolStripMenuItemWithId;
            if (withId != null)
            {
                withId.Text = StringConverter.convert(text);
            }
            GC.KeepAlive(this);
        }

        public void checkMenuItem(int subMenuItem, [MarshalAs(UnmanagedType.U1)] bool @checked)
        {
            ToolStripMenuItemWithId withId = this.getItemById(subMenuItem) as ToolStripMenuItemWithId;
            if (withId != null)
            {
                withId.Checked = @checked;
            }
            GC.KeepAlive(this);
        }

        public unsafe void updateEditMenu()
        {
            // All seven edit commands are disabled first, so an item that allows none of them
            // leaves every one grayed out.
            this.enableMenuItem(5101, false);
            this.enableMenuItem(5102, false);
            this.enableMenuItem(5103, false);
            this.enableMenuItem(5104, false);
            this.enableMenuItem(5105, false);
            this.enableMenuItem(5106, false);
            this.enableMenuItem(5107, false);
            NWFViewItem item = NWFViewGlobals.getCurrentItem(this.view);
            // The exact-type test matches only these two classes, not types derived from them;
            // such items get all seven commands and the menu at position 1 enabled.
            if (item.GetType() == typeof(NWFEditItem) || item.GetType() == typeof(NWFEditWithSpellcheckItem))
            {
                this.enableMenu(1, true);
                this.enableMenuItem(5101, true);
                this.enableMenuItem(5102, true);
                this.enableMenuItem(5103, true);
                this.enableMenuItem(5104, true);
                this.enableMenuItem(5105, true);
                this.enableMenuItem(5106, true);
                this.enableMenuItem(5107, true);
            }
            else if (item.canCopySelectedText())
            {
                // Any other item that reports its selected text as copyable gets 5103 back alone;
                // menu position 1 is left as it was.
                this.enableMenuItem(5103, true);
            }
        }

        public ToolStripMenuItem addMenu(string text, int id)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            this.menuStrip.Items.Add(item);
            // Top-level menus share the id table with items, so a menu id reused by an item makes
            // Hashtable.Add throw.
            this.itemsById.Add(id, item);
            GC.KeepAlive(this);
            return item;
        }

        public ToolStripMenuItem addMenuItem(ToolStripMenuItem menu, string text, Keys shortcutKeys, int id)
        {
            ToolStripMenuItem item = new ToolStripMenuItemWithId(id, text, new EventHandler(menuClick), shortcutKeys);
            menu.DropDownItems.Add(item);
            this.itemsById.Add(id, item);
            GC.KeepAlive(this);
            return item;
        }

        public ToolStripMenuItem addMenuItem(ToolStripMenuItem menu, string text, int id)
        {
            ToolStripMenuItem item = new ToolStripMenuItemWithId(id, text, new EventHandler(menuClick));
            menu.DropDownItems.Add(item);
            this.itemsById.Add(id, item);
            GC.KeepAlive(this);
            return item;
        }

        public void addSeparator(ToolStripMenuItem menu)
        {
            ToolStripSeparator item = new ToolStripSeparator();
            menu.DropDownItems.Add(item);
            GC.KeepAlive(this);
        }

        public object getItemById(int id)
        {
            object obj2 = this.itemsById[id];
            GC.KeepAlive(this);
            return obj2;
        }

        private MenuStrip menuStrip;
        private Hashtable itemsById;
        private unsafe NWFView* view;
    }
}

namespace Corecsharp_nwfview
{
    using System;

    internal partial class NWFMenu
    {
        /// <summary>
        /// Hands the chosen item's id to the engine.
        /// </summary>
        public unsafe void menuClick(object sender, EventArgs e)
        {
            ToolStripMenuItemWithId item = sender as ToolStripMenuItemWithId;
            if (item != null)
            {
                // The view is reached through Module1.getView from the native view pointer held
                // since construction.
                Module1.getView(this.view).menuChosen(item.getId());
            }
        }

        public void menuActivate(object sender, EventArgs e)
        {
            this.updateEditMenu();
        }
    }
}

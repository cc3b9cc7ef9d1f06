/*
 * Carries a clicked menu item's id, and optionally an event prefix, to MenuClick handlers; the
 * one-argument constructor leaves eventPrefix null.
 */
namespace Corecsharp_nwfview
{
    using System;

    internal class MenuClickEventArgs : EventArgs
    {
        public MenuClickEventArgs(int menuId, string eventPrefix)
        {
            this.menuId = menuId;
            this.eventPrefix = eventPrefix;
        }

        public MenuClickEventArgs(int menuId)
        {
            this.menuId = menuId;
        }

        public int menuId;
        public string eventPrefix;
    }
}

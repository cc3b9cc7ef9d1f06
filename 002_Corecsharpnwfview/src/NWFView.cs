/*
 * NWFView wraps one main form and a table of items keyed by integer id, with a second table keyed
 * by name. Each view operation goes to the form, to the form's menu, or to the item found by id.
 * An unknown id resolves to a placeholder item, so per-item calls need no null checks. setForm
 * must run before any method that touches the form. Menu operations do nothing when the form has
 * no menu. NWFViewBuilder only constructs a view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Corecsharp_nwfview;

/////////////////////////////////
// constructor / destructor
/////////////////////////////////

internal class NWFViewBuilder
{
	internal NWFView create() {
		return new NWFView();
	}
}

internal unsafe partial class NWFView : View
{
	/// <summary>
	/// TextEntryItem is compared with getType(); the other two are bit masks tested against
	/// getFlags() (0x1000 and 0x20000).
	/// </summary>
	private const int TextEntryItem = 9;
	private const uint PreferAttention = 4096;
	private const uint InputHandlesEnter = 131072;

	private NWFMainForm pForm;
	/// <summary>
	/// Items by id, items by name, the placeholder returned for unknown ids, and the item last
	/// passed to setItemInFocus.
	/// </summary>
	private Dictionary<int, NWFViewItem> pViewItems;
	private Dictionary<string, NWFViewItem> pNamedItems;
	private NWFViewItem pMissingItem;
	private NWFViewItem itemInFocus;

	/////////////////////////////////
	// internal callbacks
	/////////////////////////////////

	internal void setForm(NWFMainForm form) {
		pForm = form;
		// Reading Form.Handle creates the native window if it does not exist yet, so the window is
		// attached even before the form is shown.
		attachWindow((HWND__*)pForm.Handle.ToPointer());
	}

	internal NWFMainForm getForm() {
		return pForm;
	}

	internal NWFViewItem getItemInFocus() {
		return itemInFocus;
	}

	// an unknown id yields the placeholder item instead of nothing
	internal NWFViewItem findItemById(int id) {
		NWFViewItem item = null;

		if (pViewItems.TryGetValue(id, out item))
			return item;
		return pMissingItem;
	}

	/* Showing and hiding the view */

	internal void showView(bool showIt) {
		pForm.Visible = showIt;
	}

	internal void activateView() {
		pForm.Activate();
	}

	internal void focusView() {
		pForm.Focus();
	}

	// the first item asking for attention gets the focus; failing that, the first one that handles Enter
	internal void focusFirstItem() {
		NWFViewItem item = null;

		// "First" means first in the dictionary's enumeration order, not in screen or tab order.
		foreach (KeyValuePair<int, NWFViewItem> entry in pViewItems) {
			if ((entry.Value.getFlags() & PreferAttention) != 0) {
				item = entry.Value;
				break;
			}
		}

		// The Enter-handling pass runs only when no item prefers attention; if neither pass
		// matches, focus is left unchanged.
		if (item == null) {
			foreach (KeyValuePair<int, NWFViewItem> entry in pViewItems) {
				if ((entry.Value.getFlags() & InputHandlesEnter) != 0) {
					item = entry.Value;
					break;
				}
			}
			if (item == null)
				return;
		}

		setItemInFocus(item);
		// Both the tracked focus item and the form's active control are updated, so
		// getItemInFocusId agrees with the real focus.
		pForm.ActiveControl = item.getControl();
	}

	internal void enableView(bool enable) {
		pForm.Enabled = enable;
	}

	internal void suspendDrawing() {
		pForm.suspendDrawing();
	}

	internal void resumeDrawing() {
		pForm.resumeDrawing();
	}

	/* getting at the totality of items */

	internal int getItemIdByName(string itemName) {
		NWFViewItem item = null;

		// A name mapped to null is treated like a missing name and gives -1.
		if (pNamedItems.TryGetValue(itemName, out item) && item != null)
			return item.getItemID();
		return -1;
	}

	internal int getItemCount() {
		return pViewItems.Count;
	}

	internal uint getItemFlags(int whichItem) {
		return findItemById(whichItem).getFlags();
	}

	/* Running, modifying, and closing views */

	internal int runView() {
		// Blocks in the message loop until the form closes, then always returns 0.
		Application.Run((Form)pForm);
		return 0;
	}

	internal void showModal(View* parentView) {
		// ShowDialog throws on a form that is already visible, so the form is hidden first.
		pForm.Visible = false;
		pForm.ShowDialog();
	}

	internal void closeView() {
		pForm.Close();
	}

	internal void setTitle(string newTitle) {
		((Form)pForm).Text = newTitle;
	}

	internal void KillMainFormInFocus() {
		// Focus is taken off every item by making the form's no-focus control a tab stop and the
		// active control.
		Control control = pForm.getNoFocusControl();
		control.TabStop = true;
		pForm.ActiveControl = control;
	}

	internal void getFormBounds(tagRECT* bounds) {
		pForm.getWindowRect(bounds);
	}

	internal void setFormBounds(tagRECT* bounds) {
		pForm.setWindowRect(bounds);
	}

	/* retrieving individual UI items */

	internal int getTypeById(int itemNum) {
		return findItemById(itemNum).getType();
	}

	internal ScreenTemplateItem* getScreenTemplateItem(int itemNum) {
		return findItemById(itemNum).getScreenTemplateItem();
	}

	internal void getItemDimensionsById(int itemNum, tagRECT* box) {
		findItemById(itemNum).getRect(box);
	}

	/// Move a control within the screen
	internal void MoveControlInWindow(int itemNum, tagRECT* newPosition) {
		findItemById(itemNum).move(newPosition);
	}

	internal int measureItemHeightById(int itemNum, int desiredLines) {
		return findItemById(itemNum).measureHeight(desiredLines);
	}

	internal int measureItemWidthById(int itemNum) {
		return findItemById(itemNum).measureWidth();
	}

	internal void getTrueDimensionsById(int itemNum, tagRECT* dimensions) {
		findItemById(itemNum).getTrueDimensions(dimensions);
	}

	internal int getEntryTypeForItemById(int itemNum) {
		return findItemById(itemNum).getEntryType();
	}

	internal void runGlobalSpellCheck() {
		foreach (KeyValuePair<int, NWFViewItem> entry in pViewItems) {
			entry.Value.spellcheck();
		}
	}

	internal void runIndividualSpellCheck(int itemNum) {
		findItemById(itemNum).spellcheckInteractively();
	}

	/// <summary>
	/// The focused text entry's id; -1 for any other item, and while no item has had focus yet.
	/// </summary>
	internal int getItemInFocusId() {
		// Only a text entry item reports its id; -1 covers non-text items and the case where
		// nothing has focus.
		if (itemInFocus != null && itemInFocus.getType() == TextEntryItem)
			return itemInFocus.getItemID();
		else
			return -1;
	}

	///// adding things to the menu

	internal void addMenuToView(string menuName, int newMenuID) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.addMenu(menuName, newMenuID);
	}

	internal void addSubMenuToMenuID(int menuID, string menuItem, int newMenuItemID) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null) {
			// The `as` cast gives null for separators or any non-menu item, in which case nothing
			// is added.
			ToolStripMenuItem theMenu = menu.getItemById(menuID) as ToolStripMenuItem;
			if (theMenu != null)
				menu.addMenuItem(theMenu, menuItem, newMenuItemID);
		}
	}

	internal void addMenuSeparatorToMenuID(int menuID) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null) {
			ToolStripMenuItem theMenu = menu.getItemById(menuID) as ToolStripMenuItem;
			if (theMenu != null)
				menu.addSeparator(theMenu);
		}
	}

	internal void enableMenuPosition(int subMenuPosition, bool enabled) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.enableMenu(subMenuPosition, enabled);
	}

	internal void enableMenuItem(int subMenuItem, bool enabled) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.enableMenuItem(subMenuItem, enabled);
	}

	internal void changeMenuItemText(int subMenuItem, std.cp* text) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.changeMenuItemText(subMenuItem, text);
	}

	internal void checkMenuItem(int subMenuItem, bool @checked) {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.checkMenuItem(subMenuItem, @checked);
	}

	internal void updateMenuEditControl() {
		NWFMenu menu = pForm.getMenu();
		if (menu != null)
			menu.updateEditMenu();
	}

	///// Dealing with flags/states/meta-data

	internal void markViewClean() {
		// Clears every item's dirty mark; viewIsDirty below returns at the first dirty item it
		// finds.
		foreach (KeyValuePair<int, NWFViewItem> entry in pViewItems) {
			entry.Value.setDirty(false);
		}
	}

	internal bool viewIsDirty() {
		foreach (KeyValuePair<int, NWFViewItem> entry in pViewItems) {
			if (entry.Value.isDirty()) {
				return true;
			}
		}

		return false;
	}

	internal void markItemDirty(int whichItem) {
		// An unknown id marks the placeholder item, so the call succeeds but affects no real item.
		findItemById(whichItem).setDirty(true);
	}

	internal void markItemClean(int whichItem) {
		findItemById(whichItem).setDirty(false);
	}

	internal bool itemIsDirty(int whichItem) {
		return findItemById(whichItem).isDirty();
	}

	/////
	///// These methods do invokable actions.
	/////

	internal bool checkFontName(string fontName) {
		bool didFindFont = true;

		try {
			// FontFamily throws ArgumentException for a font that is not installed. The name check
			// is case-insensitive, so "arial" matches "Arial".
			using (FontFamily family = new FontFamily(fontName))
			using (Font toTestFont = new Font(family, 10f, FontStyle.Regular))
			// Mono substitutes another family for a missing one instead of throwing.
			didFindFont = string.Equals(toTestFont.FontFamily.Name, fontName, StringComparison.OrdinalIgnoreCase);
		}
		catch (ArgumentException) {
			didFindFont = false;
		}

		return didFindFont;
	}
}

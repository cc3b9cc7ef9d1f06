/*
 * Base class for the native view's screen items. It reads its name, bounds and link from a native
 * screen-template record and allocates a native font builder that only Dispose frees. It also
 * reads and writes visibility bits in the record's flags, so the native side sees them.
 * initializeControl wires the subclass's control events back to the view found through
 * Module1.getView, and most other virtuals are defaults returning nothing, zero, false or -1 for
 * subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Corecsharp_nwfview;

internal unsafe partial class NWFViewItem : IDisposable
{
	protected NWFView* view;

	protected ControlContainer container;

	protected ScreenTemplateItem* screenTemplateItem;

	/// <summary>
	/// Holds the template bounds copied in the constructor; getRect, move and the measure methods
	/// use this copy, not the control.
	/// </summary>
	protected NWFViewRect box;

	protected FontBuilder* fontBuilder;

	protected ImageFetcher imageFetcher;

	protected bool itemChangesMade;

	/// <summary>
	/// The double-click and button-click handlers report this ID to the view.
	/// </summary>
	private int itemID;

	private string itemName;

	private string urlLink;

	/// <summary>
	/// Kept so that the next showPopupMenu can dispose the previous menu.
	/// </summary>
	internal NWFContextMenuStrip popupMenu;

	public NWFViewItem(NWFView* view, ScreenTemplateItem* sti)
	{
		screenTemplateItem = sti;
		this.view = view;
		// With a null template, as NWFNullItem passes, the name and link stay null and the box
		// stays zero.
		if (sti != null)
		{
			itemName = StringConverter.convert((std.cp*)((byte*)sti + 20));
			GC.KeepAlive(this);
			box.left = sti->left;
			box.right = sti->right;
			box.top = sti->top;
			box.bottom = sti->bottom;
			urlLink = StringConverter.convert((std.cp*)((byte*)sti + 144));
		}
		// Paired with Module1.delete of the same size in releaseResources, which only
		// Dispose(true) reaches.
		FontBuilder* ptr = (FontBuilder*)Module1.@new(1u);
		fontBuilder = ptr;
		imageFetcher = new ImageFetcher();
		itemChangesMade = false;
	}

	private void releaseResources()
	{
		Module1.delete(fontBuilder, 1u);
		if (imageFetcher is IDisposable disposable)
		{
			disposable.Dispose();
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Every other method reaches the control through this method; the base returns a new control
	/// on each call, so subclasses override it to return their own.
	/// </summary>
	public virtual Control getControl()
	{
		return new Control();
	}

	public virtual void initializeControl()
	{
		// Requires a non-null template, which is dereferenced without a check.
		ScreenTemplateItem* ptr = screenTemplateItem;
		Control control = getControl();
		Control.CheckForIllegalCrossThreadCalls = false;
		// The 1 bit is the same bit that hide sets and show clears.
		if ((ptr->flags & 1) > 0)
		{
			control.Visible = false;
		}
		if ((ptr->flags & 0x400) > 0)
		{
			control.Enabled = false;
		}
		// The tooltip comes from the template when this field is nonzero, otherwise from the item
		// name if the global option byte is set, and otherwise there is none.
		if (*(int*)((byte*)ptr + 188) != 0)
		{
			NWFMainForm mainForm = Module1.getView(view).getForm();
			string tooltipText = StringConverter.convert((std.cp*)((byte*)ptr + 172));
			mainForm.setTooltipText(control, tooltipText);
		}
		else if (*(byte*)Module1.showItemNameAsTooltip != 0)
		{
			NWFMainForm mainForm = Module1.getView(view).getForm();
			string itemNameText = StringConverter.convert((std.cp*)((byte*)ptr + 20));
			mainForm.setTooltipText(control, itemNameText);
		}
		control.Enter += handleEnter;
		// This is an exact type match, so Enter in any item except these two triggers the default
		// button, and subclasses of these two still get the handler.
		if (GetType() != typeof(NWFEditItem) && GetType() != typeof(NWFEditWithSpellcheckItem))
		{
			control.KeyPress += checkDefaultButtonHit;
		}
		if ((ptr->flags & 0x800) > 0)
		{
			control.DoubleClick += handleDoubleClick;
		}
		if (isButtonType())
		{
			control.Click += handleButtonClick;
		}
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Clears the tooltip before disposing, so the tooltip provider drops its entry for the control
	/// first.
	/// </summary>
	public virtual void shutdownControl()
	{
		if (getControl() != null)
		{
			NWFMainForm mainForm = Module1.getView(view).getForm();
			Control control = getControl();
			mainForm.setTooltipText(control, null);
			Control control2 = getControl();
			control2?.Dispose();
		}
		GC.KeepAlive(this);
	}

	public virtual void addToContainer(ControlContainer container)
	{
		this.container = container;
	}

	public virtual void removeFromContainer()
	{
		container = null;
	}

	public NWFView* getView()
	{
		return view;
	}

	public int getItemID()
	{
		return itemID;
	}

	public void setItemID(int id)
	{
		itemID = id;
	}

	public int getType()
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr == null)
		{
			return -1;
		}
		// The type is narrowed to 16 bits and sign-extended back to int; -1 means there is no
		// template.
		return (short)ptr->type;
	}

	public ScreenTemplateItem* getScreenTemplateItem()
	{
		return screenTemplateItem;
	}

	public int getNativeWindow()
	{
		// Reading Handle creates the control's window if it does not yet exist.
		int result = getControl().Handle.ToInt32();
		GC.KeepAlive(this);
		return result;
	}

	public bool isButtonType()
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		int num;
		if (ptr == null)
		{
			num = -1;
		}
		else
		{
			num = ptr->type;
		}
		// These type codes get a Click handler in initializeControl that calls the view's
		// buttonClicked; a missing template gives -1, which is not a button.
		switch (num)
		{
		case 1:
		case 4:
		case 5:
		case 13:
		case 15:
		case 17:
		case 21:
		case 23:
			return true;
		}
		return false;
	}

	public uint getFlags()
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr != null)
		{
			return (uint)ptr->flags;
		}
		return 0u;
	}

	public void setFlags(uint newFlags)
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr != null)
		{
			// Writes straight into the native record; with no template, the new flags are dropped.
			ptr->flags = (int)newFlags;
		}
	}

	public void setItemName(std.cp* name)
	{
		itemName = StringConverter.convert(name);
		GC.KeepAlive(this);
	}

	public virtual void deactivate()
	{
		getControl().Enabled = false;
		GC.KeepAlive(this);
	}

	public virtual void activate()
	{
		getControl().Enabled = true;
		GC.KeepAlive(this);
	}

	public virtual void hide()
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr != null)
		{
			ptr->flags |= 1;
		}
		getControl().Hide();
		GC.KeepAlive(this);
	}

	public virtual void show()
	{
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr != null)
		{
			// -2 clears only the 1 bit, so flags 0x401 become 0x400.
			ptr->flags &= -2;
		}
		getControl().Show();
		GC.KeepAlive(this);
	}

	public virtual bool isHidden()
	{
		bool result = false;
		ScreenTemplateItem* ptr = screenTemplateItem;
		if (ptr != null)
		{
			// Reads the template flag, not the control's Visible; no template means not hidden.
			result = (ptr->flags & 1) != 0;
		}
		return result;
	}

	public virtual void setErrorState()
	{
	}

	public virtual void clearErrorState()
	{
	}

	public virtual void forceRedraw()
	{
		getControl().Invalidate();
		GC.KeepAlive(this);
	}

	public virtual void getRect(tagRECT* box)
	{
		box->left = this.box.left;
		box->right = this.box.right;
		box->top = this.box.top;
		box->bottom = this.box.bottom;
	}

	public virtual void move(tagRECT* box)
	{
		this.box.left = box->left;
		this.box.right = box->right;
		this.box.top = box->top;
		this.box.bottom = box->bottom;
	}

	public virtual int measureHeight(int desiredLines)
	{
		// desiredLines is ignored here, so a box from top 10 to bottom 30 gives 20.
		return box.bottom - box.top;
	}

	public virtual int measureWidth()
	{
		return box.right - box.left;
	}

	public virtual void getTrueDimensions(tagRECT* dimensions)
	{
		getRect(dimensions);
	}

	public virtual void setText(std.cp* text)
	{
	}

	public virtual int getEntryType()
	{
		return 0;
	}

	public virtual void undo()
	{
	}

	public virtual void copy()
	{
	}

	public virtual void cut()
	{
	}

	public virtual void paste()
	{
	}

	public virtual void clear()
	{
	}

	public virtual void selectAll()
	{
	}

	public virtual void spellcheck()
	{
	}

	public virtual void spellcheckInteractively()
	{
	}

	public virtual void printPDF()
	{
	}

	public virtual void setPML(std.cp* pml, bool isPrintPreview)
	{
	}

	public virtual void refreshWithPrintOptions()
	{
	}

	public virtual void refreshWithTabContent(ScreenBehavior* sb)
	{
	}

	public virtual void setTabContent(std.cp* newContent)
	{
	}

	public virtual void setGuideHelpTabContent(std.NativeContentList* newContent)
	{
	}

	public virtual void scrollToNamedLink(std.cp* linkName)
	{
	}

	public virtual bool canCopySelectedText()
	{
		return false;
	}

	public virtual void setItemMaxEntry(uint maxChars)
	{
	}

	public virtual void setScreenField(std.cp* field)
	{
	}

	public virtual int getSelectedIndex()
	{
		return -1;
	}

	public virtual void clearLines(int startLine, int endLine)
	{
	}

	public virtual int countLines()
	{
		return 0;
	}

	public virtual void setLine(int whichLine, std.cp* text)
	{
	}

	public virtual void selectLine(int whichLine, bool onlyOne)
	{
	}

	public virtual bool isLineSelected(int whichLine)
	{
		return false;
	}

	public virtual int appendLine(std.cp* theLine)
	{
		return 0;
	}

	public virtual int appendColumnarLine(std.cp* lineItems, int cntItems, int reference)
	{
		return 0;
	}

	public virtual int appendDocChoicesLine(std.cp* theLine, int itemType, int iconIndex)
	{
		return 0;
	}

	public virtual bool isLineDisabled(int whichLine)
	{
		return false;
	}

	public virtual void setDeleteButtonToolTip(std.cp* toolTip)
	{
	}

	public virtual int appendFractionListLine(std.cp* name, std.cp* value, int reference)
	{
		return 0;
	}

	public virtual bool getFractionListLine(int whichLine, std.cp* rValue, std.cp* rName, bool* rUsePercentage)
	{
		return false;
	}

	public virtual bool setFractionListLine(int whichLine, std.cp* fraction)
	{
		return false;
	}

	public virtual bool getSelectedCell(Cell* cell)
	{
		*(short*)((byte*)cell + 2) = -1;
		return false;
	}

	public virtual void selectCell(Cell cell)
	{
	}

	public virtual void scrollDown(bool isPageKey)
	{
	}

	public virtual void scrollUp(bool isPageKey)
	{
	}

	public virtual bool getState()
	{
		return false;
	}

	public virtual void setState(bool value)
	{
	}

	public virtual void setProgressMax(int max)
	{
	}

	public virtual int getProgressMax()
	{
		return 0;
	}

	public virtual void setProgressPosition(int position)
	{
	}

	public virtual int getProgressPosition()
	{
		return 0;
	}

	public virtual bool isScrollingVertically()
	{
		return false;
	}

	public virtual int getVerticalScrollbarWidth()
	{
		return 0;
	}

	public virtual int getVerticalScrollbarValue()
	{
		return 0;
	}

	public virtual void setVerticalScrollbarValue(int newValue)
	{
	}

	/// <summary>
	/// Shows the list's entries in a popup menu below the item, which reports a choice with the
	/// prefix; the list is released, so callers may always hand ownership over.
	/// </summary>
	public virtual void showPopupMenu(std.cp* eventPrefix, std.NativeMenuItemList* menuItems)
	{
		// Replaces any menu left from an earlier call.
		popupMenu?.Dispose();
		popupMenu = new NWFContextMenuStrip(StringConverter.convert(eventPrefix));
		// items is a GCHandle whose target is a list of id and text pairs, and each key becomes
		// the menu id reported back.
		foreach (KeyValuePair<int, string> entry in (List<KeyValuePair<int, string>>)GCHandle.FromIntPtr(menuItems->items).Target)
		{
			popupMenu.addMenuItem(entry.Value, entry.Key);
		}
		popupMenu.MenuClick += (sender, e) => Module1.getView(view).popupMenuChosen(e.eventPrefix, e.menuId);
		// Opens at the control's bottom-left corner, given in the control's own coordinates.
		popupMenu.Show(getControl(), 0, getControl().Height);
		// The entries are already copied into the menu, so the list can be released while the menu
		// stays open.
		Module1.releaseMenuItems(menuItems);
		GC.KeepAlive(this);
	}

	public virtual void setDirty(bool isDirty)
	{
		itemChangesMade = isDirty;
	}

	public virtual bool isDirty()
	{
		return itemChangesMade;
	}

	public void handleEnter(object sender, EventArgs e)
	{
		Module1.getView(view).setItemInFocus(this);
	}

	public void handleDoubleClick(object sender, EventArgs e)
	{
		Module1.getView(view).doubleClicked(getItemID());
	}

	public void handleButtonClick(object sender, EventArgs e)
	{
		Module1.getView(view).buttonClicked(getItemID());
	}

	public void checkDefaultButtonHit(object sender, KeyPressEventArgs e)
	{
		// Carriage return is the key character produced by Enter.
		if (e.KeyChar == '\r')
		{
			Module1.triggerDefaultButton(view);
		}
		GC.KeepAlive(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		// A false argument releases nothing, so the native font builder is freed only through
		// Dispose().
		if (disposing)
		{
			releaseResources();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
		GC.KeepAlive(this);
	}
}

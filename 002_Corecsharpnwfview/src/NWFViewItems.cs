/*
 * Sets up a view's item registry and builds items from screen template records. addItem picks the
 * item class from the type code, gives it the next id, records it by id and by name, puts it on
 * the form's top panel, initializes it, loads any button image and moves it to the template's
 * rectangle. The view and its items refer to the view through a GCHandle turned into a pointer,
 * not a real address.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Corecsharp_nwfview;

internal unsafe partial class NWFView
{
	/// <summary>
	/// A GCHandle to this view cast to NWFView*; Module1.getView turns it back into the view.
	/// </summary>
	private NWFView* self;
	private int nextItemID = 1;

	internal NWFView()
	{
		pViewItems = new Dictionary<int, NWFViewItem>();
		pNamedItems = new Dictionary<string, NWFViewItem>();
		self = (NWFView*)GCHandle.ToIntPtr(GCHandle.Alloc(this));
		// Made only after self exists, because the placeholder is handed that pointer.
		pMissingItem = new NWFNullItem(self);
	}

	internal NWFView* getPointer()
	{
		return self;
	}

	internal void setItemInFocus(NWFViewItem item)
	{
		itemInFocus = item;
	}

	/// <summary>
	/// Creates the item its type code names, registers it by id and by name, and places it on the
	/// form's top panel; returns its id.
	/// </summary>
	internal int addItem(ScreenTemplateItem* sti)
	{
		NWFViewItem item;
		switch (sti->type)
		{
		case 1: item = new NWFGraphicButtonItem(self, sti); break;
		case 2: item = new NWFStaticTextItem(self, sti); break;
		case 3: item = new NWFGroupBoxItem(self, sti); break;
		case 4: item = new NWFCheckBoxItem(self, sti); break;
		case 5: item = new NWFRadioButtonItem(self, sti); break;
		case 6: item = new NWFProgressBarItem(self, sti); break;
		case 7: item = new NWFSimpleLineItem(self, sti); break;
		case 8: item = new NWFSelectListItem(self, sti); break;
		case TextEntryItem: item = new NWFEditItem(self, sti); break;
		case 10: item = new NWFEditWithSpellcheckItem(self, sti); break;
		case 11: item = new NWFAddListItem(self, sti); break;
		case 12: item = new NWFModifyListItem(self, sti); break;
		case 13: item = new NWFGraphicTextButtonItem(self, sti); break;
		case 14: item = new NWFGraphicCheckListItem(self, sti); break;
		case 15: item = new NWFNamesWidgetItem(self, sti); break;
		case 16: item = new NWFListItem(self, sti); break;
		case 17: item = new NWFAddressWidgetItem(self, sti); break;
		case 18: item = new NWFAllDocsListItem(self, sti); break;
		case 19: item = new NWFFractionListItem(self, sti); break;
		case 20: item = new NWFGuidebookItem(self, sti); break;
		case 21: item = new NWFDateWidgetItem(self, sti); break;
		case 22: item = new NWFIconItem(self, sti); break;
		// An unknown code throws before an id is taken, so the ids handed out stay consecutive.
		default: throw new ArgumentException("unknown item type " + sti->type);
		}
		int id = nextItemID++;
		item.setItemID(id);
		pViewItems[id] = item;
		// A later item with the same name replaces the earlier one here, while both stay in
		// pViewItems under their ids.
		pNamedItems[StringConverter.convert(&sti->name)] = item;
		item.addToContainer(pForm.getTopPanel());
		item.initializeControl();
		// Each item is disposed when the form closes.
		pForm.FormClosed += (sender, e) => item.Dispose();
		item.fetchImage();
		tagRECT box = new tagRECT { left = sti->left, top = sti->top, right = sti->right, bottom = sti->bottom };
		item.move(&box);
		return id;
	}
}

internal unsafe partial class NWFViewItem
{
	/// <summary>
	/// Button-like items are measured from their images: the one the template names becomes the
	/// button's normal image.
	/// </summary>
	internal void fetchImage()
	{
		int resourceID;
		// A size of zero means the template names no image.
		if (screenTemplateItem->image.cpSize == 0)
			return;
		// A number such as "12" loads PNG resource 12; any other text, such as "ok.png", is read
		// as a file path.
		Image image = int.TryParse(StringConverter.convert(&screenTemplateItem->image), out resourceID)
			? imageFetcher.getImageFromPngResource(resourceID) : imageFetcher.getImageFromPngFile(&screenTemplateItem->image);
		if (getControl() is GraphicButton button)
			button.normalImage = image;
		else if (getControl() is GraphicTextButton textButton)
			textButton.normalImage = image;
	}
}

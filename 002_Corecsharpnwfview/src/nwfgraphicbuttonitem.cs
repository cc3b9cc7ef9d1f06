/*
 * Shows a graphic button placed directly in the view's container, with no frame control around it.
 * Width, height and true dimensions all come from normalImage and are 0 while it is null. The
 * template's TABSTOP flag decides whether the button takes part in tab order.
 */
using System;

using System.Windows.Forms;

internal unsafe class NWFGraphicButtonItem : NWFViewItem
{
	// STATIC fields
	/////////////////////

	// INSTANCE fields
	/////////////////////

	private GraphicButton control;

	// CONSTRUCTOR
	/////////////////////

	public NWFGraphicButtonItem (NWFView* view, ScreenTemplateItem* sti)
	: base (view, sti)
	{
		bool ok = false;
		try {
			control = new GraphicButton ();
			// The button drops out of the tab order unless the template sets TABSTOP.
			if ((sti->flags & ScreenTemplateItem.Flags.TABSTOP) == 0) {
				control.TabStop = false;
			}
			GC.KeepAlive (this);
			ok = true;
		} finally {
			if (!ok) {
				base.Dispose (true);
			}
		}
	}

	// PUBLIC METHODS
	/////////////////////

	public override void addToContainer (ControlContainer container)
	{
		this.container = container;
		container.addControl (control);
		GC.KeepAlive (this);
	}

	public override void removeFromContainer ()
	{
		container.removeControl (control);
		container = null;
	}

	public override void getRect (tagRECT *box)
	{
		container.getControlRect (control, box);
		GC.KeepAlive (this);
	}

	public override void move (tagRECT *box)
	{
		container.moveControl (control, box);
		GC.KeepAlive (this);
	}

	public override int measureWidth ()
	{
		if (control.normalImage != null) {
			var retval = control.normalImage.Width;
			GC.KeepAlive (this);
			return retval;
		} else {
			GC.KeepAlive (this);
			return 0;
		}
	}

	/// <summary>
	/// desiredLines is ignored; the height is the image's own.
	/// </summary>
	public override int measureHeight (int desiredLines)
	{
		if (control.normalImage != null) {
			var retval = control.normalImage.Height;
			GC.KeepAlive (this);
			return retval;
		} else {
			GC.KeepAlive (this);
			return 0;
		}
	}

	public override void getTrueDimensions (tagRECT *dimensions)
	{
		// The rectangle always starts at the origin, so right and bottom equal the image's width
		// and height.
		dimensions->left = 0;
		dimensions->top = 0;
		if (control.normalImage != null) {
			dimensions->right = control.normalImage.Width;
			dimensions->bottom = control.normalImage.Height;
		} else {
			dimensions->right = 0;
			dimensions->bottom = 0;
		}
		GC.KeepAlive (this);
	}

	public override Control getControl ()
	{
		return control;
	}
	
}

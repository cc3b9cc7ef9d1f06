/*
 * Shows a button with a background image and text, placed directly in the view's container. Its
 * measured size is the background image's size, and setText puts the converted engine string on
 * the button.
 */
using System;

using System.Windows.Forms;

internal unsafe class NWFGraphicTextButtonItem : NWFViewItem
{
	// STATIC fields
	/////////////////////

	// INSTANCE fields
	/////////////////////

	private GraphicTextButton control;
	private string text;

	// CONSTRUCTOR
	/////////////////////

	public NWFGraphicTextButtonItem (NWFView* view, ScreenTemplateItem* sti)
	: base (view, sti)
	{
		bool ok = false;
		try {
			control = new GraphicTextButton ();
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

	public override int measureHeight (int desiredLines)
	{
		// BackgroundImage must be set before measuring; with none this throws
		// NullReferenceException.
		var retval = control.BackgroundImage.Height;
		GC.KeepAlive (this);
		return retval;
	}

	public override int measureWidth ()
	{
		// Same precondition as measureHeight: a background image must already be set.
		var retval = control.BackgroundImage.Width;
		GC.KeepAlive (this);
		return retval;
	}

	public override void setText (std.cp *text)
	{
		var newText = StringConverter.convert (text);
		this.text = newText;
		control.Text = newText;
		GC.KeepAlive (this);
	}

	public override Control getControl ()
	{
		return control;
	}
	
}

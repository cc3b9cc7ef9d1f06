/*
 * Shows template text as a label whose type the template flags choose, placed directly in the
 * view's container. setText and setScreenField both set the text, and measureWidth sizes the label
 * from that stored text.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

internal unsafe class NWFStaticTextItem : NWFViewItem
{
	// STATIC fields
	/////////////////////

	// INSTANCE fields
	/////////////////////

	private Label control;
	private string text;

	// CONSTRUCTOR
	/////////////////////

	public NWFStaticTextItem (NWFView* view, ScreenTemplateItem* sti)
	: base (view, sti)
	{
		bool ok = false;
		try {
			// DOTTED_UNDERLINE is checked first, so a field with both it and the transparency bit
			// gets an AutoEllipsisLabel.
			if ((sti->flags & ScreenTemplateItem.Flags.DOTTED_UNDERLINE) != 0) {
				control = new AutoEllipsisLabel ();
				ok = true;
			} else if (needsTransparentBackground (sti)) {
				control = new TransparentLabel ();
				ok = true;
			} else {
				control = new NoPaddingLabel ();
				ok = true;
			}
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
		Graphics graphics = control.CreateGraphics ();
		Size size = graphics.MeasureString (this.text, control.Font).ToSize ();
		// The measured width is doubled before GetPreferredSize, so text measured 80 pixels wide
		// is offered 160, and the label's preferred width within that is returned.
		size.Width = size.Width * 2;
		Size preferredSize = control.GetPreferredSize (size);
		if (graphics != null) { graphics.Dispose (); }
		int rc = preferredSize.Width;
		GC.KeepAlive (this);
		return rc;
	}

	public override void setText (std.cp *text)
	{
		var newText = StringConverter.convert (text);
		this.text = newText;
		// Each carriage return gains a line feed, so "a\rb" becomes "a\r\nb" and the label breaks
		// the line there.
		newText = newText.Replace ("\r", "\r\n");
		this.text = newText;
		control.Text = newText;
		// Invalidate makes the label repaint with the new text.
		control.Invalidate ();
		GC.KeepAlive (this);
	}
	
	public override void setScreenField (std.cp *field)
	{
		setText (field);
	}

	public override Control getControl ()
	{
		return control;
	}
	
	// Bit 0x10 of the template flags asks for a label that lets what lies underneath show through.
	private static bool needsTransparentBackground (ScreenTemplateItem* sti)
	{
		return (sti->flags & 0x10) != 0;
	}
}

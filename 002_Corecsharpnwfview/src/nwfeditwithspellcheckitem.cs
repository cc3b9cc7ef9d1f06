/*
 * Wraps a text box, single-line or multiline as the template's SeveralLines bit says, in a
 * container control that shows the error state, and ties it to a native spelling checker. Text
 * changes and focus pass the checker and the text box to Module1's as-you-type check, and right
 * clicks go to its right-click routine. spellcheck and spellcheckInteractively run a check on
 * demand. Return in a single-line or hint field fires a change to the view instead of adding a
 * line. The checker is allocated at construction and freed in Dispose.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using static Module1;

internal unsafe class NWFEditWithSpellcheckItem : NWFViewItem
{
	// STATIC fields
	/////////////////////

	// INSTANCE fields
	/////////////////////

	private CoreCsharpControls.FlatTextBox control;
	private ContainerControl containerControl;
	private SpellingChecker* spellingChecker;
	private int numLines;

	// CONSTRUCTOR
	/////////////////////

	public NWFEditWithSpellcheckItem (NWFView* view, ScreenTemplateItem* sti)
	: base (view, sti)
	{
		// Any failure below disposes the base before the exception leaves the constructor.
		bool ok = false;
		try {
			control = new CoreCsharpControls.FlatTextBox ();
			// An 8-byte native block; if its constructor throws, the inner finally frees it, and a
			// null allocation leaves spellingChecker null.
			SpellingChecker* newChecker = (SpellingChecker*) Module1.@new (8u);
			bool constructed = false;
			try {
				if (newChecker != null) {
					spellingChecker = Module1.constructor (newChecker);
				} else {
					spellingChecker = null;
				}
				constructed = true;
			} finally {
				if (!constructed) {
					Module1.delete (newChecker, 8u);
				}
			}
			containerControl = new ContainerControl ();
			control.Dock = DockStyle.Fill;
			containerControl.Controls.Add (control);
			control.Multiline = (sti->itemTypeFlags & NWFEditItem.SeveralLines) != 0;
			// The text box has no selection-changed event, so selectionChanged stays unhooked.
			control.PreviewKeyDown += new PreviewKeyDownEventHandler (previewKeyDown);
			control.KeyDown += new KeyEventHandler (keyDown);
			control.TextChanged += new EventHandler (textChanged);
			control.MouseUp += new MouseEventHandler (mouseUp);
			control.Enter += new EventHandler (enter);
			ok = true;
		} finally {
			if (!ok) {
				base.Dispose (true);
			}
		}
	}

	private void releaseSpellingChecker ()
	{
		Module1.delete (spellingChecker, 8u);
		GC.KeepAlive (this);
	}

	// PUBLIC METHODS
	/////////////////////

	public override void addToContainer (ControlContainer container)
	{
		// removeFromContainer, getRect and move all use the stored container, so this must run
		// first.
		this.container = container;
		container.addControl (containerControl);
		GC.KeepAlive (this);
	}

	public override void removeFromContainer ()
	{
		container.removeControl (containerControl);
		container = null;
	}

	public override void getRect (tagRECT *box)
	{
		container.getControlRect (containerControl, box);
		GC.KeepAlive (this);
	}

	public override void move (tagRECT *box)
	{
		// Unlike the plain edit item, the box is not shifted by the container's padding.
		container.moveControl (containerControl, box);
		GC.KeepAlive (this);
	}

	public override void setErrorState ()
	{
		containerControl.Padding = new Padding (ConvertMeasurementForHighDpi (3));
		// The error colour is three bytes at offset 276 of the settings block, in blue, green, red
		// order.
		byte* errorColor = (byte*) getSettings () + 276;
		containerControl.BackColor = Color.FromArgb (errorColor[2], errorColor[1], errorColor[0]);
		GC.KeepAlive (this);
	}

	public override void clearErrorState ()
	{
		containerControl.Padding = Padding.Empty;
		containerControl.BackColor = Color.Empty;
		GC.KeepAlive (this);
	}

	public override int getEntryType ()
	{
		return screenTemplateItem->entryType;
	}

	public override void undo ()
	{
		control.Undo ();
		GC.KeepAlive (this);
	}

	public override void copy ()
	{
		control.Copy ();
		GC.KeepAlive (this);
	}

	public override void cut ()
	{
		control.Cut ();
		GC.KeepAlive (this);
	}

	public override void paste ()
	{
		control.Paste ();
		GC.KeepAlive (this);
	}

	public override void clear ()
	{
		control.Clear ();
		GC.KeepAlive (this);
	}

	public override void selectAll ()
	{
		control.SelectAll ();
		GC.KeepAlive (this);
	}

	public override void spellcheck ()
	{
		Module1.checkSpelling (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public override void spellcheckInteractively ()
	{
		Module1.checkSpellingInteractively (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public override void setScreenField (std.cp *field)
	{
		setText (field);
	}

	public override void setText (std.cp *text)
	{
		control.Text = StringConverter.convert (text);
		GC.KeepAlive (this);
	}

	public void previewKeyDown (object sender, PreviewKeyDownEventArgs e)
	{
		if (e.KeyCode == Keys.Return) {
			e.IsInputKey = true;
		}
		GC.KeepAlive (this);
	}

	public void keyDown (object sender, KeyEventArgs e)
	{
		// Ctrl with 1, 2, 5, E, J, L, R or = is marked handled so the text box doesn't act on it;
		// the Return check below still runs.
		if (e.Control) {
			switch (e.KeyCode) {
				case Keys.D1:
				case Keys.D2:
				case Keys.D5:
				case Keys.E:
				case Keys.J:
				case Keys.L:
				case Keys.R:
				case Keys.Oemplus:
					e.Handled = true;
					break;
			}
		}
		if (e.KeyCode == Keys.Return) {
			if (!control.Multiline || (screenTemplateItem->flags & ScreenTemplateItem.Flags.HINT) != 0) {
				e.Handled = true;
				Module1.fireChange (view);
				GC.KeepAlive (this);
				return;
			}
		}
	}

	public void textChanged (object sender, EventArgs e)
	{
		Module1.checkAsYouType (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public void mouseUp (object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Right) {
			// Only the right button is passed on, with the click position in the text box's client
			// coordinates.
			Module1.rightClicked (spellingChecker, control, e.X, e.Y);
		}
		GC.KeepAlive (this);
	}

	public void selectionChanged (object sender, EventArgs e)
	{
		Module1.checkAsYouType (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public void enter (object sender, EventArgs e)
	{
		Module1.checkAsYouType (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public override Control getControl ()
	{
		return control;
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose ([MarshalAs (UnmanagedType.U1)]bool disposing)
	{
		// base.Dispose(true) still runs from the finally if freeing the checker throws; the return
		// keeps base.Dispose(false) from also running.
		if (disposing) {
			try {
				releaseSpellingChecker ();
				return;
			} finally {
				base.Dispose (true);
			}
		}
		base.Dispose (false);
	}
}

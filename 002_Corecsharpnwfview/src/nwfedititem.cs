/*
 * Wraps a text box, single-line or multiline as the template flags say, inside a container control
 * whose padding and back colour show the error state. The view works with it through the
 * NWFViewItem overrides. Text arrives from the engine through setText, setScreenField and
 * appendLine. Return in a single-line or hint field becomes a change notification. A names field
 * completes through the text box's Append mode when single-line, or through handleKeyPress
 * rewriting the current line when multiline, and the need for a vertical scroll bar is rechecked
 * after text changes.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using static Module1;

internal unsafe class NWFEditItem : NWFViewItem
{
	// STATIC fields
	/////////////////////

	// Bits of the template item's itemTypeFlags: a field of several lines, a field that completes
	// names.
	internal const int SeveralLines = 0x1;
	internal const int CompletesNames = 0x2;

	// INSTANCE fields
	/////////////////////

	private CoreCsharpControls.FlatTextBox control;
	/// <summary>
	/// The outer control handed to the container; the text box fills it, so padding set on it shows
	/// as a coloured frame around the text box.
	/// </summary>
	private ContainerControl containerControl;
	private int numLines;
	private SpellingChecker* spellingChecker;
	/// <summary>
	/// Mirrors whether ScrollBars is currently Vertical, so checkForVerticalScrollbar only touches
	/// ScrollBars when the need flips.
	/// </summary>
	private bool showingVerticalScrollbar;

	// CONSTRUCTOR
	/////////////////////

	public NWFEditItem (NWFView* view, ScreenTemplateItem* sti)
	: base (view, sti)
	{
		// If any step below throws, ok stays false and the finally disposes the base before the
		// exception leaves the constructor.
		bool ok = false;
		try {
			control = new CoreCsharpControls.FlatTextBox ();
			// The checker lives in an 8-byte native block; if its constructor throws, constructed
			// stays false and the inner finally frees the block, while a null allocation leaves
			// spellingChecker null.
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
			showingVerticalScrollbar = false;
			containerControl = new ContainerControl ();
			control.Dock = DockStyle.Fill;
			containerControl.Controls.Add (control);
			control.Multiline = (sti->itemTypeFlags & SeveralLines) != 0;
			// One line completes through the text box's own Append mode, several through
			// handleKeyPress.
			if (autoCompleteNames () && !control.Multiline) {
				control.AutoCompleteSource = AutoCompleteSource.CustomSource;
			}
			control.PreviewKeyDown += new PreviewKeyDownEventHandler (handlePreviewKeyDown);
			control.KeyDown += new KeyEventHandler (handleKeyDown);
			control.KeyPress += new KeyPressEventHandler (handleKeyPress);
			control.Enter += new EventHandler (handleEnter);
			control.TextChanged += new EventHandler (handleTextChanged);
			ok = true;
		} finally {
			if (!ok) {
				base.Dispose (true);
			}
		}
	}

	/// <summary>
	/// GC.KeepAlive keeps this object reachable until the native call has returned, as in the other
	/// methods here.
	/// </summary>
	private void releaseSpellingChecker ()
	{
		Module1.delete (spellingChecker, 8u);
		GC.KeepAlive (this);
	}

	public override Control getControl ()
	{
		return control;
	}

	public override void addToContainer (ControlContainer container)
	{
		// removeFromContainer, getRect and move all go through this stored container, so
		// addToContainer must run first.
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
		container.moveControl (containerControl, box);
		// The container is moved as a whole, and the top reported back is shifted by its padding
		// down to the text box's own top edge; with zero padding the box is unchanged.
		box->top += containerControl.Padding.Top;
		GC.KeepAlive (this);
	}

	public override void setErrorState ()
	{
		// The error colour is read as three bytes at offset 276 of the settings block, in blue,
		// green, red order.
		containerControl.Padding = new Padding (ConvertMeasurementForHighDpi (3));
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

	public override void spellcheckInteractively ()
	{
		Module1.checkSpellingInteractively (spellingChecker, control);
		GC.KeepAlive (this);
	}

	public override int countLines ()
	{
		int retval = control.Lines.Length;
		GC.KeepAlive (this);
		return retval;
	}

	public override int appendLine (std.cp *theLine)
	{
		// handleTextChanged is unhooked so the two appends don't each run the scroll bar check,
		// which runs once after re-hooking. A separator goes in only after existing text:
		// appending "b" to "" gives "b", to "a" gives "a", NewLine, "b".
		control.TextChanged -= new EventHandler (handleTextChanged);
		if (control.Text.Length > 0) {
			control.AppendText (System.Environment.NewLine);
		}
		control.AppendText (StringConverter.convert (theLine));
		control.TextChanged += new EventHandler (handleTextChanged);
		checkForVerticalScrollbar ();
		return 0;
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

	/// <summary>
	/// The engine hands over the names a names field completes, one at a time.
	/// </summary>
	public void addAutoCompleteName (std.cp *name)
	{
		// handleKeyPress takes the first matching name in this list, so arrival order decides
		// which name wins when several share a prefix.
		control.AutoCompleteCustomSource.Add (StringConverter.convert (name));
		GC.KeepAlive (this);
	}

	public override void selectLine (int whichLine, [MarshalAs (UnmanagedType.U1)]bool onlyOne)
	{
		// whichLine must be a valid index into Lines, or the indexer throws.
		string line = control.Lines[whichLine];

		if (onlyOne) {
			control.DeselectAll ();
		}
		if (!String.IsNullOrEmpty (line)) {
			// The selection starts at the first place the line's text occurs in the whole text; an
			// empty line or no match leaves the selection as it was after the optional
			// DeselectAll.
			int start = control.Text.IndexOf (line, StringComparison.CurrentCulture);
			if (-1 != start) {
				control.SelectionStart = start;
				control.SelectionLength = line.Length;
			}
		}
		GC.KeepAlive (this);
	}

	public void handlePreviewKeyDown (object sender, PreviewKeyDownEventArgs e)
	{
		// Marking Return as an input key makes it reach handleKeyDown and handleKeyPress instead
		// of being processed by the form as a dialog key.
		if (e.KeyCode == Keys.Return) {
			e.IsInputKey = true;
		}
		GC.KeepAlive (this);
	}

	public void handleKeyDown (object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return) {
			// In a single-line field, or any field with the HINT flag, Return tells the view the
			// field changed and skips the completion mode update below.
			if (!control.Multiline || (screenTemplateItem->flags & ScreenTemplateItem.Flags.HINT) != 0) {
				e.Handled = true;
				Module1.fireChange (view);
				GC.KeepAlive (this);
				return;
			}
		}
		if (autoCompleteNames ()) {
			if (control.AutoCompleteMode != AutoCompleteMode.Append) {
				control.AutoCompleteMode = AutoCompleteMode.Append;
			}
		} else {
			if (control.AutoCompleteMode != AutoCompleteMode.None) {
				control.AutoCompleteMode = AutoCompleteMode.None;
			}
		}
		GC.KeepAlive (this);
	}

	public void handleKeyPress (object sender, KeyPressEventArgs e)
	{
		// Swallows the carriage return character that follows the key handleKeyDown already turned
		// into a change, so nothing is inserted.
		if (e.KeyChar == '\r') {
			if (!control.Multiline || (screenTemplateItem->flags & ScreenTemplateItem.Flags.HINT) != 0) {
				e.Handled = true;
				GC.KeepAlive (this);
				return;
			}
		}
		// Multiline completion, skipped for backspace (8). It only acts when the selection ends at
		// the end of its line, which is where a previous completion leaves its selected tail.
		if (autoCompleteNames () && control.Multiline && e.KeyChar != 8) {
			int selectionStart = control.SelectionStart;
			int selectionEnd = control.SelectionLength + control.SelectionStart;
			int lineStart = control.GetLineFromCharIndex (selectionStart);
			// The word starts at the start of the line holding the caret, so the whole line up to
			// the caret is what gets matched.
			int wordStart = control.GetFirstCharIndexFromLine (lineStart);
			int lineEnd = control.GetLineFromCharIndex (selectionEnd);
			int wordEnd = control.GetFirstCharIndexFromLine (lineEnd);
			int lineLength;
			if (control.Lines.Length == 0) {
				lineLength = 0;
			} else {
				lineLength = control.Lines[lineEnd].Length + wordEnd;
			}
			if (lineLength == selectionEnd) {
				// Enter accepts a completion: the caret moves to the end of the line, and if a
				// completed tail was selected the key is swallowed so no new line follows.
				if (e.KeyChar == '\r') {
					control.SelectionStart = lineLength;
					control.SelectionLength = 0;
					if (selectionStart != selectionEnd) {
						e.Handled = true;
					}
				} else {
					// With line "Jo" and the caret at 2, typing 'h' searches "Joh".
					string searchString = control.Text.Substring (wordStart, selectionStart - wordStart);
					searchString += e.KeyChar;
					string autoCompleteString = null;
					foreach (string str in control.AutoCompleteCustomSource) {
						// Compares the first searchString.Length characters case-sensitively, so a
						// name shorter than the search text can't match.
						if (0 == String.Compare (str, 0, searchString, 0, searchString.Length)) {
							autoCompleteString = str;
							break;
						}
					}
					if (autoCompleteString != null) {
						// The line is replaced by the full name with handleTextChanged unhooked,
						// and the key is swallowed since the name already holds the typed
						// character.
						control.TextChanged -= new EventHandler (handleTextChanged);
						e.Handled = true;
						if (control.Lines.Length == 0) {
							control.Text = autoCompleteString;
						} else {
							string newText = control.Text.Remove (wordStart, lineLength - wordStart);
							control.Text = newText.Insert (wordStart, autoCompleteString);
						}
						// For "John Smith" completed from caret 2 at line start 0, SelectionStart
						// is 3 and SelectionLength 0 - 2 + 10 - 1 = 7, selecting "n Smith".
						control.SelectionStart = selectionStart + 1;
						control.SelectionLength = wordStart - selectionStart + autoCompleteString.Length - 1;
						control.ScrollToCaret ();
						control.TextChanged += new EventHandler (handleTextChanged);
						checkForVerticalScrollbar ();
					}
				}	
			}
		}
	}

	public void handleEnter (object sender, EventArgs e)
	{
		control.SelectAll ();
		GC.KeepAlive (this);
	}

	public void handleTextChanged (object sender, EventArgs e)
	{
		checkForVerticalScrollbar ();
	}

	public override void setItemMaxEntry (uint maxChars)
	{
		// A maxChars above int.MaxValue wraps to a negative value, which the MaxLength setter
		// rejects with ArgumentOutOfRangeException.
		control.MaxLength = (int) maxChars;
		GC.KeepAlive (this);
	}

	protected void checkForVerticalScrollbar ()
	{
		bool needsVerticalScrollbar = false;
		// Line height is the vertical distance between the first characters of lines one and two.
		// With 15-pixel lines, 4 lines need 60, more than 56 in a 62-pixel-high client area, so
		// the bar shows.
		if (control.Lines.Length > 1) {
			int firstCharIndexLine = control.GetFirstCharIndexFromLine (0);
			short firstLineY = (short) control.GetPositionFromCharIndex (firstCharIndexLine).Y;
			int firstCharIndexSecondLine = control.GetFirstCharIndexFromLine (1);
			var lineHeight = (short) ((short) control.GetPositionFromCharIndex (firstCharIndexSecondLine).Y - firstLineY);
			needsVerticalScrollbar = lineHeight * control.Lines.Length > control.ClientSize.Height - 6;
		}
		if (needsVerticalScrollbar != showingVerticalScrollbar) {
			showingVerticalScrollbar = needsVerticalScrollbar;
			// handleEnter is unhooked while ScrollBars changes, so any Enter raised during the
			// change doesn't select all the text.
			control.Enter -= new EventHandler (handleEnter);
			control.ScrollBars = needsVerticalScrollbar ? ScrollBars.Vertical : ScrollBars.None;
			control.Enter += new EventHandler (handleEnter);
		}
		GC.KeepAlive (this);
	}

	private bool autoCompleteNames ()
	{
		return (screenTemplateItem->itemTypeFlags & CompletesNames) != 0;
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose ([MarshalAs (UnmanagedType.U1)]bool disposing)
	{
		// When disposing, base.Dispose(true) runs from the finally even if freeing the checker
		// throws, and the return keeps base.Dispose(false) from also running; the finalizer path
		// leaves the checker block alone.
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

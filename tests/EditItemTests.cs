/*
 * Drives edit fields built through ViewFixture and checks their text, length limits, error
 * borders, Return handling, scroll bars, name completion and spelling marks. The tests use engine
 * calls, direct item methods and protected Control event methods invoked by reflection. add places
 * each field at (10,10), 300 wide and height tall, and writes itemTypeFlags into the raw template
 * before the view builds the item, so flags such as SeveralLines and CompletesNames take effect.
 * Spelling results are read from Module1.spellingMarks, keyed by the text box.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public unsafe class EditItemTests
{
	/// <summary>
	/// The protected method is picked by the event args' runtime type: KeyEventArgs finds
	/// OnKeyDown, KeyPressEventArgs OnKeyPress and MouseEventArgs OnMouseUp.
	/// </summary>
	private static void raise(Control control, string name, EventArgs e) =>
		typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

	/// <summary>
	/// bottom is 10 + height, so with the default height of 60 the field spans top 10 to bottom 70.
	/// </summary>
	private static int add(ViewFixture f, int type, string name, int flags, int itemTypeFlags, int height = 60) =>
		f.Add(type, name, 10, 10, 300, 10 + height, flags, sti => ((ScreenTemplateItem*)sti)->itemTypeFlags = itemTypeFlags);

	[Fact]
	public void TextFieldShowsEngineTextLimitsLengthAppendsSelectsAndShowsErrorBorder()
	{
		using (var f = new ViewFixture())
		{
			add(f, 9, "memo", 0, NWFEditItem.SeveralLines);
			f.Form.Show();
			var box = (TextBox)f.Item("memo").getControl();
			Assert.Equal("=> ok", f.Call("memo setScreenField Hello there"));
			Assert.Equal("Hello there", box.Text);
			f.Call("memo appendLine second");
			Assert.Equal(2, f.Item("memo").countLines());
			f.Item("memo").selectLine(1, true);
			Assert.Equal("second", box.SelectedText);
			f.Item("memo").setItemMaxEntry(10);
			Assert.Equal(10, box.MaxLength);
			// The parent's colour is saved so the test can check that clearErrorState restores it,
			// not just that it removes the padding.
			Color before = box.Parent.BackColor;
			f.Item("memo").setErrorState();
			Assert.Equal(Color.FromArgb(255, 0, 0), box.Parent.BackColor);
			Assert.NotEqual(0, box.Parent.Padding.Top);
			f.Item("memo").clearErrorState();
			Assert.Equal(0, box.Parent.Padding.Top);
			Assert.Equal(before, box.Parent.BackColor);
		}
	}

	/// <summary>
	/// A one-line field commits on Return. A several-line field without the HINT flag keeps Return
	/// as a new line, while one with HINT commits. Committing shows as both key events handled plus
	/// a change event carrying the field's id.
	/// </summary>
	[Theory]
	[InlineData(0, 0, true)]
	[InlineData(0, NWFEditItem.SeveralLines, false)]
	[InlineData(ScreenTemplateItem.Flags.HINT, NWFEditItem.SeveralLines, true)]
	public void ReturnCommitsOneLineAndHintFieldsButAddsALineToSeveral(int flags, int itemTypeFlags, bool commits)
	{
		using (var f = new ViewFixture())
		{
			int id = add(f, 9, "field", flags, itemTypeFlags);
			f.View.setItemInFocus(f.Item("field"));
			Control box = f.Item("field").getControl();
			var down = new KeyEventArgs(Keys.Return);
			var press = new KeyPressEventArgs('\r');
			raise(box, "OnKeyDown", down);
			raise(box, "OnKeyPress", press);
			Assert.Equal(commits, down.Handled);
			Assert.Equal(commits, press.Handled);
			Assert.Equal(commits, f.Events.Contains("event change " + id));
		}
	}

	[Fact]
	public void ScrollBarShowsOnceTheLinesOutgrowTheField()
	{
		using (var f = new ViewFixture())
		{
			add(f, 9, "memo", 0, NWFEditItem.SeveralLines);
			f.Form.Show();
			var box = (TextBox)f.Item("memo").getControl();
			box.Text = "a\r\nb";
			int lineHeight = box.GetPositionFromCharIndex(box.GetFirstCharIndexFromLine(1)).Y - box.GetPositionFromCharIndex(0).Y;
			int fits = (box.ClientSize.Height - 6) / lineHeight;
			// Exactly fits lines must still show no scroll bar; one more line turns the vertical
			// bar on, and cutting back to one line turns it off again.
			box.Text = string.Join("\r\n", Enumerable.Repeat("x", fits));
			Assert.Equal(ScrollBars.None, box.ScrollBars);
			box.AppendText("\r\nx");
			Assert.Equal(ScrollBars.Vertical, box.ScrollBars);
			box.Text = "x";
			Assert.Equal(ScrollBars.None, box.ScrollBars);
		}
	}

	[Fact]
	public void NamesFieldCompletesAKnownNameWithTheRestSelected()
	{
		using (var f = new ViewFixture())
		{
			add(f, 9, "names", 0, NWFEditItem.SeveralLines | NWFEditItem.CompletesNames);
			f.Call("names addAutoCompleteName Jonathan Smith");
			var box = (TextBox)f.Item("names").getControl();
			// The field handles the keypress itself: it inserts the whole matching name and
			// selects everything after the typed letter, so the next keystroke replaces the
			// suggestion.
			var press = new KeyPressEventArgs('J');
			raise(box, "OnKeyPress", press);
			Assert.True(press.Handled);
			Assert.Equal("Jonathan Smith", box.Text);
			Assert.Equal("onathan Smith", box.SelectedText);
		}
	}

	[Fact]
	public void CompletionWorksOnItsOwnLineAndNeverOnBackspace()
	{
		using (var f = new ViewFixture())
		{
			add(f, 9, "names", 0, NWFEditItem.SeveralLines | NWFEditItem.CompletesNames);
			f.Call("names addAutoCompleteName Mary Jones");
			var box = (TextBox)f.Item("names").getControl();
			// Completion looks only at the current line. After CR LF that line is "M", so typing
			// "a" completes it. The selection starts at 18: the 14-character first line, 2 for CR
			// LF and the 2 typed letters.
			box.Text = "Jonathan Smith\r\nM";
			box.Select(box.TextLength, 0);
			raise(box, "OnKeyPress", new KeyPressEventArgs('a'));
			Assert.Equal("Jonathan Smith\r\nMary Jones", box.Text);
			Assert.Equal(18, box.SelectionStart);
			Assert.Equal("ry Jones", box.SelectedText);
			box.Text = "Ma";
			box.Select(2, 0);
			// A backspace keypress must not trigger completion, so the text stays as typed.
			raise(box, "OnKeyPress", new KeyPressEventArgs('\b'));
			Assert.Equal("Ma", box.Text);
		}
	}

	[Fact]
	public void TypedMisspeltWordsAreMarkedButNotTheOneBeingTyped()
	{
		using (var f = new ViewFixture())
		{
			add(f, 10, "spell", 0, 0);
			var box = (TextBox)f.Item("spell").getControl();
			// Marks are set once a word is finished: appending a space marks both misspelt words,
			// while a word still being typed at the end is left unmarked.
			box.Text = "Thiss is wrng";
			box.Select(box.TextLength, 0);
			box.AppendText(" ");
			Assert.Equal(new[] { "Thiss", "wrng" }, Module1.spellingMarks[box].words.Select(m => m.Value));
			Assert.Equal(Color.Red, Module1.spellingMarks[box].color);
			box.AppendText("agian");
			Assert.Equal(new[] { "Thiss", "wrng" }, Module1.spellingMarks[box].words.Select(m => m.Value));
		}
	}

	[Fact]
	public void RightClickOnMisspeltWordOffersSuggestionsThatReplaceIt()
	{
		using (var f = new ViewFixture())
		{
			add(f, 10, "spell", 0, 0);
			f.Form.Show();
			var box = (TextBox)f.Item("spell").getControl();
			f.Call("spell setText a helo there");
			// Index 3 is inside the second word, and the click lands just inside that character,
			// so the menu offers suggestions for that word.
			Point at = box.GetPositionFromCharIndex(3);
			raise(box, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, at.X + 1, at.Y + 2, 0));
			ContextMenuStrip menu = Module1.spellingMarks[box].suggestions;
			Assert.Contains("hello", menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
			menu.Items.Cast<ToolStripItem>().First(i => i.Text == "hello").PerformClick();
			Assert.Equal("a hello there", box.Text);
		}
	}

	[Fact]
	public void CheckSpellingFromTheEditMenuReplacesOrSkipsEachWord()
	{
		using (var f = new ViewFixture())
		{
			add(f, 10, "spell", 0, 0);
			f.Form.Show();
			var box = (TextBox)f.Item("spell").getControl();
			box.Text = "helo wrld";
			f.View.setItemInFocus(f.Item("spell"));
			// The spelling dialog is modal, so menuChosen returns only after the last dialog
			// closes. A WinForms timer keeps ticking inside the modal loop and answers each
			// dialog: it picks the suggestion, then chooses Yes for the first word and No for the
			// second.
			int dialogs = 0;
			var timer = new Timer { Interval = 50 };
			timer.Tick += (sender, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Text == "Spelling");
				if (dialog == null)
					return;
				dialog.Controls.OfType<ListBox>().Single().SelectedItem = "hello";
				dialog.DialogResult = dialogs++ == 0 ? DialogResult.Yes : DialogResult.No;
			};
			timer.Start();
			f.View.menuChosen(5107);
			timer.Dispose();
			Assert.Equal(2, dialogs);
			Assert.Equal("hello wrld", box.Text);
			Assert.Equal(new[] { "wrld" }, Module1.spellingMarks[box].words.Select(m => m.Value));
		}
	}

	[Fact]
	public void GlobalSpellCheckMarksEverySpellCheckField()
	{
		using (var f = new ViewFixture())
		{
			add(f, 10, "first", 0, 0);
			add(f, 10, "second", 0, NWFEditItem.SeveralLines);
			// The type 9 field never gets a spellingMarks entry, while type 10 fields get one when
			// created. Text appended without a following space stays unmarked until the global
			// check runs.
			add(f, 9, "plain", 0, 0);
			((TextBox)f.Item("first").getControl()).AppendText("speling");
			((TextBox)f.Item("second").getControl()).AppendText("fine\r\nwords mistaek");
			f.Item("plain").getControl().Text = "mistaek";
			Assert.Empty(Module1.spellingMarks[f.Item("first").getControl()].words);
			f.View.runGlobalSpellCheck();
			Assert.False(Module1.spellingMarks.ContainsKey(f.Item("plain").getControl()));
			Assert.Equal("speling", Module1.spellingMarks[f.Item("first").getControl()].words.Single().Value);
			Assert.Equal("mistaek", Module1.spellingMarks[f.Item("second").getControl()].words.Single().Value);
		}
	}
}

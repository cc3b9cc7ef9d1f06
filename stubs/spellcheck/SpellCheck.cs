// Stand-in for the spelling engine behind the module's spelling functions. WeCantSpell.Hunspell with
// Debian's en_US dictionary does the word work; misspelt words are underlined in the checker's
// colour, a right click on one offers suggestions, and the interactive check walks them in a dialog.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WeCantSpell.Hunspell;

internal static unsafe partial class Module1
{
	private static WordList dictionary;

	internal static readonly Dictionary<Control, SpellingMarks> spellingMarks = new Dictionary<Control, SpellingMarks>();

	private static WordList words()
	{
		return dictionary ?? (dictionary = WordList.CreateFromFiles("/usr/share/hunspell/en_US.dic"));
	}

	private static List<Match> misspelt(Control control)
	{
		return Regex.Matches(control.Text, @"[A-Za-z]+('[A-Za-z]+)*").Cast<Match>().Where(m => !words().Check(m.Value)).ToList();
	}

	private static SpellingMarks marks(SpellingChecker* checker, Control control)
	{
		SpellingMarks found;
		if (!spellingMarks.TryGetValue(control, out found))
			spellingMarks[control] = found = new SpellingMarks((TextBoxBase)control);
		// The checker's underline colour is the COLORREF after its options.
		found.color = ColorTranslator.FromWin32(((int*)checker)[1]);
		return found;
	}

	internal static void checkSpelling(SpellingChecker* checker, Control control)
	{
		marks(checker, control).show(misspelt(control));
	}

	internal static void checkSpellingInteractively(SpellingChecker* checker, Control control)
	{
		TextBoxBase box = (TextBoxBase)control;
		Match word;
		for (int from = 0; (word = misspelt(control).FirstOrDefault(m => m.Index >= from)) != null; )
		{
			box.Select(word.Index, word.Length);
			string with = ask(word.Value);
			if (with == null)
				break;
			if (with != word.Value)
				box.SelectedText = with;
			from = word.Index + with.Length;
		}
		checkSpelling(checker, control);
	}

	/// <summary>
	/// Marks all but the word still being typed, the one that ends at the caret; the suggestions
	/// take the place of the field's own right-click menu.
	/// </summary>
	internal static void checkAsYouType(SpellingChecker* checker, Control control)
	{
		TextBoxBase box = (TextBoxBase)control;
		box.ContextMenu = null;
		marks(checker, control).show(misspelt(control).Where(m => box.SelectionLength > 0 || m.Index + m.Length != box.SelectionStart));
	}

	/// <summary>
	/// On a misspelt word: its suggestions, one of which replaces it.
	/// </summary>
	internal static void rightClicked(SpellingChecker* checker, Control control, int x, int y)
	{
		TextBoxBase box = (TextBoxBase)control;
		int at = box.GetCharIndexFromPosition(new Point(x, y));
		Match word = misspelt(control).FirstOrDefault(m => m.Index <= at && at < m.Index + m.Length);
		SpellingMarks found = marks(checker, control);
		if (word == null)
			return;
		found.suggestions?.Dispose();
		found.suggestions = new ContextMenuStrip();
		foreach (string suggestion in words().Suggest(word.Value).Take(8))
			found.suggestions.Items.Add(suggestion, null, (sender, e) =>
			{
				box.Select(word.Index, word.Length);
				box.SelectedText = ((ToolStripItem)sender).Text;
			});
		found.suggestions.Show(control, new Point(x, y));
	}

	/// <summary>
	/// The word with its suggestions: the chosen one on Replace, the word itself on Skip, null on Close.
	/// </summary>
	private static string ask(string word)
	{
		using (Form dialog = new Form { Text = "Spelling", ClientSize = new Size(280, 190), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
		{
			ListBox suggestions = new ListBox { Bounds = new Rectangle(10, 30, 170, 150) };
			suggestions.Items.AddRange(words().Suggest(word).Take(8).ToArray());
			if (suggestions.Items.Count > 0)
				suggestions.SelectedIndex = 0;
			Button replace = new Button { Text = "Replace", DialogResult = DialogResult.Yes, Bounds = new Rectangle(190, 30, 80, 25) };
			Button skip = new Button { Text = "Skip", DialogResult = DialogResult.No, Bounds = new Rectangle(190, 60, 80, 25) };
			Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(190, 90, 80, 25) };
			dialog.Controls.AddRange(new Control[] { new Label { Text = "Not in the dictionary: " + word, Bounds = new Rectangle(10, 8, 260, 18) }, suggestions, replace, skip, close });
			dialog.AcceptButton = replace;
			dialog.CancelButton = close;
			switch (dialog.ShowDialog())
			{
			case DialogResult.Yes: return (string)suggestions.SelectedItem ?? word;
			case DialogResult.No: return word;
			default: return null;
			}
		}
	}
}

/// <summary>
/// A field's misspelt words, underlined after each paint of its window.
/// </summary>
internal class SpellingMarks : NativeWindow
{
	private readonly TextBoxBase box;
	internal List<Match> words = new List<Match>();
	internal Color color;
	internal ContextMenuStrip suggestions;

	internal SpellingMarks(TextBoxBase box)
	{
		this.box = box;
		if (box.IsHandleCreated)
			AssignHandle(box.Handle);
		box.HandleCreated += (sender, e) => AssignHandle(box.Handle);
	}

	internal void show(IEnumerable<Match> misspelt)
	{
		words = misspelt.ToList();
		box.Invalidate();
	}

	/// <summary>
	/// Under Mono a window assigned to a control's handle only watches the messages the control's
	/// own window has answered, so it passes none on.
	/// </summary>
	protected override void WndProc(ref Message m)
	{
		if (m.Msg != 0x000F || words.Count == 0)
			return;
		using (Graphics graphics = box.CreateGraphics())
		using (Pen pen = new Pen(color))
		{
			foreach (Match word in words.Where(w => w.Index + w.Length <= box.TextLength))
			{
				Point start = box.GetPositionFromCharIndex(word.Index);
				int width = TextRenderer.MeasureText(graphics, word.Value, box.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
				int y = start.Y + box.Font.Height - 1;
				graphics.DrawLines(pen, Enumerable.Range(0, width / 2 + 2).Select(i => new Point(start.X + i * 2, y + i % 2 * 2)).ToArray());
			}
		}
	}
}

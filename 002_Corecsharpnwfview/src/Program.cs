/*
 * Starts the view from a text screen file: the path given as first argument, or
 * screens/sample.screen beside the program. A first pass looks for a "dialog" line to choose the
 * form class; a second pass applies the remaining lines in order (title, size, menus, items) and
 * hands any other line to Engine.call, printing what it returns. After the form is shown the first
 * item gets focus and commands are read from standard input; a dialog runs modally and returns 0,
 * otherwise runView's result is the exit code.
 */
using System;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Reads the screen file named on the command line, builds the view, its window, menus and items,
/// and runs it; the README describes the screen file.
/// </summary>
internal static unsafe class Program
{
	[STAThread]
	private static int Main(string[] args)
	{
		string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "screens", "sample.screen");
		string[] lines = File.ReadAllLines(path);
		NWFView view = new NWFViewBuilder().create();
		string dialog = null;
		foreach (string line in lines)
		{
			// The last line starting with "dialog" wins.
			if (line.StartsWith("dialog"))
				dialog = line;
		}
		// "dialog nocaption" gives the form without a caption bar; any other dialog line gives
		// NWFDialogForm.
		NWFMainForm form = dialog == null ? new NWFMainForm(view.getPointer())
			: dialog.Contains("nocaption") ? new NWFDialogFormWithoutCaptionBar(view.getPointer()) : new NWFDialogForm(view.getPointer());
		view.setForm(form);
		// 640 by 480 unless a size line follows.
		tagRECT size = new tagRECT { right = 640, bottom = 480 };
		foreach (string line in lines)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#") || words[0] == "dialog")
				continue;
			switch (words[0])
			{
			// Drops the six characters of "title ", so "title My screen" sets "My screen".
			case "title": view.setTitle(line.Trim().Substring(6)); break;
			case "size": size.right = int.Parse(words[1]); size.bottom = int.Parse(words[2]); break;
			// "menu 5 File Edit" adds menu id 5 with the text "File Edit".
			case "menu": view.addMenuToView(string.Join(" ", words, 2, words.Length - 2), int.Parse(words[1])); break;
			// "menuitem 5 7 Open" adds item 7, "Open", under menu 5.
			case "menuitem": view.addSubMenuToMenuID(int.Parse(words[1]), string.Join(" ", words, 3, words.Length - 3), int.Parse(words[2])); break;
			case "separator": view.addMenuSeparatorToMenuID(int.Parse(words[1])); break;
			case "item": view.addItem(readItem(words)); break;
			default: Console.WriteLine(Engine.call(view, line)); break;
			}
		}
		view.setFormBounds(&size);
		// Waits for Shown because Engine.listen calls form.Invoke, which needs the window to
		// exist.
		form.Shown += (sender, e) =>
		{
			view.focusFirstItem();
			Engine.listen(view);
		};
		if (dialog != null)
		{
			view.showModal(null);
			return 0;
		}
		return view.runView();
	}

	/// <summary>
	/// item TYPE NAME LEFT TOP RIGHT BOTTOM FLAGS [field=value ...]
	/// </summary>
	private static ScreenTemplateItem* readItem(string[] words)
	{
		// The record comes zeroed, so fields the line leaves out stay 0 and their strings have
		// size 0.
		ScreenTemplateItem* sti = (ScreenTemplateItem*)Module1.@new((uint)sizeof(ScreenTemplateItem));
		sti->type = int.Parse(words[1]);
		StringConverter.convert(words[2], &sti->name);
		sti->left = int.Parse(words[3]);
		sti->top = int.Parse(words[4]);
		sti->right = int.Parse(words[5]);
		sti->bottom = int.Parse(words[6]);
		// Hex with a "0x" prefix, else decimal: "0x6" and "6" both give 6.
		sti->flags = Convert.ToInt32(words[7], words[7].StartsWith("0x") ? 16 : 10);
		for (int i = 8; i < words.Length; i++)
		{
			// Splits at the first '=' only, so a value may itself hold '='; a word without '='
			// throws on field[1].
			string[] field = words[i].Split(new[] { '=' }, 2);
			string value = field[1];
			int number = 0;
			// The three text fields keep their value as is; every other field is read as hex or
			// decimal like the flags.
			if (field[0] != "tooltip" && field[0] != "url" && field[0] != "image")
				number = Convert.ToInt32(value, value.StartsWith("0x") ? 16 : 10);
			switch (field[0])
			{
			case "entryType": sti->entryType = number; break;
			case "itemTypeFlags": sti->itemTypeFlags = number; break;
			case "autoWHAdjust": sti->autoWHAdjust = number; break;
			case "maxVerticalItemsToShow": sti->maxVerticalItemsToShow = number; break;
			case "nMaxBarValue": sti->nMaxBarValue = number; break;
			case "controlLineColor": sti->controlLineColor = number; break;
			case "controlLineThickness": sti->controlLineThickness = number; break;
			case "controlDrawIconID": sti->controlDrawIconID = number; break;
			// Words are split on spaces, so a tooltip writes spaces as '_': "tooltip=Save_file"
			// gives "Save file".
			case "tooltip": StringConverter.convert(value.Replace('_', ' '), &sti->toolTip); break;
			case "url": StringConverter.convert(value, &sti->urlLink); break;
			case "image": StringConverter.convert(value, &sti->image); break;
			default: throw new FormatException("unknown item field " + field[0]);
			}
		}
		return sti;
	}
}

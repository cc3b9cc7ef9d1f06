// Stand-in for the interview engine that drives the view in the full program. It keeps the
// view's window and prints each thing the view reports as one line on standard output.
using System;

internal unsafe class View
{
	private HWND__* window;

	internal void attachWindow(HWND__* window)
	{
		this.window = window;
	}

	internal HWND__* getWindow()
	{
		return window;
	}

	internal static void report(string line)
	{
		Console.WriteLine("event " + line);
		Console.Out.Flush();
	}

	internal void fireChange()
	{
		NWFViewItem item = ((NWFView)this).getItemInFocus();
		report("change " + (item == null ? -1 : item.getItemID()));
	}

	internal void triggerDefaultButton()
	{
		report("defaultButton");
	}

	internal void doubleClicked(int itemID)
	{
		report("doubleClick " + itemID);
	}

	internal void rowChosen(int itemID, int row)
	{
		report("choose " + itemID + " " + row);
	}

	internal void rowDeleted(int itemID, int row)
	{
		report("delete " + itemID + " " + row);
	}

	internal void buttonClicked(int itemID)
	{
		report("click " + itemID);
	}

	internal void popupMenuChosen(string prefix, int id)
	{
		report("popup " + prefix + " " + id);
	}

	internal void dateChosen(int itemID, DateTime date)
	{
		report("date " + itemID + " " + date.ToString("yyyy-MM-dd"));
	}

	internal void closeRequested()
	{
		report("close");
	}

	internal void documentRequest(string path)
	{
		report("document " + path);
	}

	internal void commandRequest(string command)
	{
		report("command " + command);
	}

	/// <summary>
	/// The Edit menu's ids 5101-5107 act on the item in focus.
	/// </summary>
	internal void menuChosen(int id)
	{
		report("menu " + id);
		NWFViewItem item = ((NWFView)this).getItemInFocus();
		if (item == null)
			return;
		switch (id)
		{
		case 5101: item.undo(); break;
		case 5102: item.cut(); break;
		case 5103: item.copy(); break;
		case 5104: item.paste(); break;
		case 5105: item.clear(); break;
		case 5106: item.selectAll(); break;
		case 5107: item.spellcheckInteractively(); break;
		}
	}
}

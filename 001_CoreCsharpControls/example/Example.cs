/*
 * Builds a form holding one two-column SelListBox with a gray header and four rows, hooks each
 * list event it subscribes to onto a console printer, and runs the form until it is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreCsharpControls;

// The library's short example: a SelListBox with a header, two columns and a few rows, printing
// each event it raises on standard output.
static class Example
{
	/// <summary>
	/// Each row's two columns carry only text; the reference and the delete flag replace
	/// RowItemArray's defaults of -1 and a delete button.
	/// </summary>
	static RowItemArray Row(int reference, bool delete, string name, string colour)
	{
		RowItemArray row = new RowItemArray();
		row.Add(new RowItem { Text = name });
		row.Add(new RowItem { Text = colour });
		row.UserReference = reference;
		row.HasDeleteButton = delete;
		return row;
	}

	static void Print(string name, SelListEventArgs e)
	{
		Console.WriteLine(name + " row " + e.RowIndex + " reference " + e.UserReference);
	}

	/// <summary>
	/// Windows Forms needs the single-threaded apartment on its UI thread.
	/// </summary>
	[STAThread]
	static void Main()
	{
		Form form = new Form { Text = "SelListBox example", ClientSize = new Size(340, 200) };
		SelListBox list = new SelListBox { Bounds = new Rectangle(10, 10, 320, 180), RowHeight = 28 };
		list.ColumnCount = 2;
		list.ColumnOffsets[0] = 6;
		list.ColumnWidths[0] = 150;
		list.ColumnWidths[1] = 120;
		list.HasHeaderLine = true;
		list.SeparatorLineColor = Color.LightGray;
		// The header items repeat the column settings set just above: offset 6 for the first
		// column, and widths 150 and 120.
		list.Header = new RowItemArray {
			new RowItem { Text = "Fruit", Offset = 6, Width = 150, NormalColor = Color.Gray },
			new RowItem { Text = "Colour", Width = 120, NormalColor = Color.Gray } };
		// Only Banana and Cherry are built with a delete button, so only they can raise
		// DeleteItem.
		list.Items.Add(Row(1, false, "Apple", "red"));
		list.Items.Add(Row(2, true, "Banana", "yellow"));
		list.Items.Add(Row(3, true, "Cherry", "dark red"));
		list.Items.Add(Row(4, false, "Damson", "purple"));

		list.SelectedIndexChanged += (s, e) => Console.WriteLine("SelectedIndexChanged " + list.SelectedIndex);
		list.RowClicked += (s, e) => Print("RowClicked", e);
		list.RowRightClicked += (s, e) => Print("RowRightClicked", e);
		list.RowDoubleClicked += (s, e) => Print("RowDoubleClicked", e);
		list.RowMouseHover += (s, e) => Print("RowMouseHover", e);
		list.HoverIndexChanged += (s, e) => Print("HoverIndexChanged", e);
		list.DeleteItem += (s, e) => Print("DeleteItem", e);

		form.Controls.Add(list);
		Application.Run(form);
	}
}

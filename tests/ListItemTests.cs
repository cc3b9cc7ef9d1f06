/*
 * Tests list items built through ViewFixture: SelListBox lists of types 8, 11, 12, 14 and 16 and
 * the DataGridView fraction list of type 19. Engine calls go through ViewFixture.Call, whose
 * replies begin with "=> ". User actions are simulated by invoking the list's non-public handlers
 * by reflection, then checking the events printed to the console. Template fields such as
 * itemTypeFlags, autoWHAdjust and maxVerticalItemsToShow are written into the raw
 * ScreenTemplateItem before the view builds the item.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreCsharpControls;
using Xunit;

public unsafe class ListItemTests
{
	private static SelListBox List(ViewFixture f, string name) => (SelListBox)f.Item(name).getControl();

	// What a row's click, delete button or double click raises in the list.
	private static void Raise(SelListBox list, string handler, int row) =>
		typeof(SelListBox).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(list, new object[] { new SelListEventArgs { RowIndex = row, UserReference = -1 } });

	[Fact]
	public void ListsShowTheirLinesAndReportWhatTheUserDoes()
	{
		using (var f = new ViewFixture())
		{
			int sel = f.Add(8, "sel", 0, 0, 200, 100);
			int add = f.Add(11, "add", 0, 100, 200, 200);
			// The type 12 list, built with itemTypeFlags 2048, shows no delete button, unlike the
			// type 8 and 11 lists.
			int mod = f.Add(12, "mod", 200, 0, 400, 100, fields: p => ((ScreenTemplateItem*)p)->itemTypeFlags = 2048);
			foreach (string name in new[] { "sel", "add", "mod" })
				f.Call(name + " appendLine Apple");
			Assert.True(List(f, "sel").Items[0].HasDeleteButton);
			Assert.True(List(f, "add").Items[0].HasDeleteButton);
			Assert.False(List(f, "mod").Items[0].HasDeleteButton);
			Raise(List(f, "sel"), "OnRowClicked", 0);
			Raise(List(f, "add"), "OnDeleteItem", 0);
			Raise(List(f, "mod"), "OnRowDoubleClicked", 0);
			// Each event carries the item id; choose and delete also carry the row index, here 0.
			Assert.Contains("event choose " + sel + " 0", f.Events);
			Assert.Contains("event delete " + add + " 0", f.Events);
			Assert.Contains("event doubleClick " + mod, f.Events);

			// autoWHAdjust with maxVerticalItemsToShow 3 sets both the preferred and the minimum
			// row count to 3, and itemTypeFlags 0x800000 leaves the list without the form's
			// tooltip provider.
			f.Add(16, "lst", 0, 200, 200, 300, fields: p => { ((ScreenTemplateItem*)p)->autoWHAdjust = 1; ((ScreenTemplateItem*)p)->maxVerticalItemsToShow = 3; });
			f.Add(16, "quiet", 200, 200, 400, 300, fields: p => ((ScreenTemplateItem*)p)->itemTypeFlags = 0x800000);
			SelListBox lst = List(f, "lst");
			Assert.Equal(new[] { 3, 3 }, new[] { lst.PreferredRowCount, lst.MinimumRowCount });
			Assert.Same(f.Form.getToolTipProvider(), lst.ToolTipProvider);
			Assert.Null(List(f, "quiet").ToolTipProvider);
			f.Item("lst").setErrorState();
			Assert.NotEqual(Padding.Empty, lst.Parent.Padding);
			Assert.Equal(Color.FromArgb(255, 0, 0), lst.Parent.BackColor);
			f.Item("lst").clearErrorState();
			Assert.Equal(Padding.Empty, lst.Parent.Padding);

			f.Add(14, "chk", 0, 300, 200, 400);
			SelListBox chk = List(f, "chk");
			// A type 14 list replies with the new line's index 0, uses 40-pixel rows and has a
			// background for a clicked selection.
			Assert.Equal("=> 0", f.Call("chk appendLine Check me"));
			Assert.Equal(40, chk.RowHeight);
			Assert.NotNull(chk.ControlGraphics.SelectedClickedBackground);
		}
	}

	[Fact]
	public void EngineCallsOnAList()
	{
		using (var f = new ViewFixture())
		{
			f.Add(8, "sel", 0, 0, 200, 100);
			f.Add(16, "lst", 0, 100, 200, 200);
			Assert.Equal("=> 0", f.Call("sel appendLine Apple"));
			// The line is given as "|"-separated cells followed by two numbers. The reply is the
			// new index 1, and cell 1 of row 1 holds the second piece.
			Assert.Equal("=> 1", f.Call("sel appendColumnarLine Smith|42 2 -1"));
			Assert.Equal("42", List(f, "sel").Items[1][1].Text);
			f.Call("sel setLine 0 Apricot");
			f.Call("sel selectLine 1 true");
			Assert.Equal("=> True", f.Call("sel isLineSelected 1"));
			f.Call("sel selectLine 0 true");
			Assert.Equal("=> False", f.Call("sel isLineSelected 1"));
			Assert.Equal("=> True 0", f.Call("sel getSelectedCell"));
			// setScreenField selects the line whose text matches the value, here row 1.
			f.Call("sel setScreenField Smith");
			Assert.Equal("=> 1", f.Call("sel getSelectedIndex"));
			Assert.Equal("=> 2", f.Call("sel countLines"));
			f.Call("sel setDeleteButtonToolTip Remove it");
			Assert.Equal("Remove it", List(f, "sel").DeleteToolTip);

			f.Call("lst appendLine One");
			f.Call("lst appendLine Two");
			f.Call("lst setScreenField Two");
			// For the type 16 list, setScreenField moves both the selected index and the focus
			// index to the matching row.
			Assert.Equal(new[] { 1, 1 }, new[] { List(f, "lst").SelectedIndex, List(f, "lst").FocusIndex });
		}
	}

	[Fact]
	public void FirstColumnarLineSetsEqualColumnsAndSetLineRedrawsTheRow()
	{
		using (var f = new ViewFixture())
		{
			f.Add(8, "sel", 0, 0, 200, 100);
			f.Add(11, "add", 0, 100, 200, 200);
			f.Form.Show();
			f.Call("sel appendColumnarLine Smith|42 2 -1");
			f.Call("sel appendColumnarLine Jones|7|x 2 -1");   // no longer empty: the count stays
			Assert.Equal(new[] { -50, -50 }, List(f, "sel").ColumnWidths);
			f.Call("add appendLine Bob");
			// The row control sits inside the list's first child; setLine has to invalidate it so
			// the new text gets painted.
			Control row = List(f, "add").Controls[0].Controls.OfType<SelListRow>().Single();
			bool redrawn = false;
			row.Invalidated += (s, e) => redrawn = true;
			f.Call("add setLine 0 Bobby");
			Assert.True(redrawn);
		}
	}

	[Fact]
	public void ClearLinesTakesAllOrAnInclusiveRange()
	{
		using (var f = new ViewFixture())
		{
			f.Add(11, "add", 0, 0, 200, 100);
			foreach (string line in new[] { "A", "B", "C", "D" })
				f.Call("add appendLine " + line);
			// The range is inclusive, so 1 2 removes B and C and leaves A and D; 0 -1 removes
			// every line.
			f.Call("add clearLines 1 2");
			Assert.Equal(new[] { "A", "D" }, new[] { List(f, "add").Items[0][0].Text, List(f, "add").Items[1][0].Text });
			f.Call("add clearLines 0 -1");
			Assert.Equal("=> 0", f.Call("add countLines"));
		}
	}

	[Fact]
	public void SetScreenFieldIgnoresEmptyAndUnmatchedValues()
	{
		using (var f = new ViewFixture())
		{
			f.Add(16, "lst", 0, 0, 200, 100);
			f.Call("lst appendLine One");
			f.Call("lst selectLine 0 true");
			f.Call("lst setScreenField");
			f.Call("lst setScreenField Nothing");
			Assert.Equal("=> 0", f.Call("lst getSelectedIndex"));
		}
	}

	[Fact]
	public void FractionListTakesLinesEditsAndReadsThemBack()
	{
		using (var f = new ViewFixture())
		{
			f.Add(19, "frac", 0, 0, 300, 200);
			var grid = (DataGridView)f.Item("frac").getControl();
			Assert.Equal("=> 0", f.Call("frac appendFractionListLine Alice 1/2 0"));
			f.Call("frac appendFractionListLine Bob 1/4 0");
			// A value typed straight into the grid cell is what getFractionListLine reads back, as
			// a success flag, the value, the name and the line's percentage flag.
			grid.Rows[1].Cells[1].Value = "2/3";
			Assert.Equal("=> True 2/3 Bob False", f.Call("frac getFractionListLine 1"));
			Assert.Equal("=> True", f.Call("frac setFractionListLine 0 3/4"));
			// Index 9 is past the two rows, so setFractionListLine replies False.
			Assert.Equal("=> False", f.Call("frac setFractionListLine 9 3/4"));
			Assert.Equal("3/4", grid.Rows[0].Cells[1].Value);
		}
	}

	[Fact]
	public void LastLinesReferenceChoosesThePercentageHeading()
	{
		using (var f = new ViewFixture())
		{
			f.Add(19, "frac", 0, 0, 300, 200);
			var grid = (DataGridView)f.Item("frac").getControl();
			Assert.Equal("Fraction", grid.Columns[1].HeaderText);
			// The heading follows the third argument of the last appended line: 1 gives the
			// percentage heading, and a later 0 switches back to Fraction.
			f.Call("frac appendFractionListLine Carol 25 1");
			Assert.Equal("Percentage (%)", grid.Columns[1].HeaderText);
			Assert.EndsWith("True", f.Call("frac getFractionListLine 0"));
			f.Call("frac appendFractionListLine Dan 1/2 0");
			Assert.Equal("Fraction", grid.Columns[1].HeaderText);
		}
	}
}

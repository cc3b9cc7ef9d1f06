/*
 * Tests SelListBox, its SelListRow rows and SimpleLine by building them in memory and calling
 * their protected mouse, key and paint handlers directly, with no form shown. List builds a
 * two-column list whose event handlers append to log, so tests compare log with the exact order in
 * which SelectedIndexChanged, RowClicked, RowDoubleClicked and DeleteItem are raised. Rows reads
 * the row controls back out of the list's first child control, and Click sends one of them a left
 * mouse down and up. xUnit makes a new instance for each test, so each starts with an empty log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CoreCsharpControls;
using Xunit;

public class ControlsTests
{
    // Reaches the protected key handlers the way a focused list receives keys.
    class Box : SelListBox
    {
        public void Key(Keys k) => OnKeyDown(new KeyEventArgs(k));
        public void Char(char c) => OnKeyPress(new KeyPressEventArgs(c));
    }

    readonly List<string> log = new List<string>();

    static RowItemArray Row(params string[] texts)
    {
        var row = new RowItemArray();
        foreach (string t in texts) row.Add(new RowItem { Text = t });
        return row;
    }

    Box List(params string[] names)
    {
        // The list is 300 wide and column 1 starts at 150, which is why column 0's cells are
        // expected to be 150 wide.
        var list = new Box { Width = 300 };
        list.ColumnCount = 2;
        list.ColumnOffsets[1] = 150;
        list.Header = new RowItemArray { new RowItem { Text = "Name" }, new RowItem { Text = "Note" } };
        for (int i = 0; i < names.Length; i++)
        {
            RowItemArray row = Row(names[i], "n" + i);
            // Only row 1 gets a delete button; the delete test relies on this for both the button
            // and the Delete key.
            row.HasDeleteButton = i == 1;
            if (i > 0) row.UserReference = 10 + i;   // row 0 keeps the default: no reference
            list.Items.Add(row);
        }
        // Clicks and deletes log the row index with its UserReference, so row 0 logs -1 and row 1
        // logs 11.
        list.SelectedIndexChanged += (s, e) => log.Add("changed " + list.SelectedIndex);
        list.RowClicked += (s, e) => log.Add("click " + e.RowIndex + " " + e.UserReference);
        list.RowDoubleClicked += (s, e) => log.Add("double " + e.RowIndex);
        list.DeleteItem += (s, e) => log.Add("delete " + e.RowIndex + " " + e.UserReference);
        return list;
    }

    static SelListRow[] Rows(SelListBox list) => list.Controls[0].Controls.OfType<SelListRow>().ToArray();

    /// <summary>
    /// The handlers are protected, so they are found through reflection by name and argument type.
    /// </summary>
    static void Call(Control c, string handler, EventArgs e) =>
        c.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

    /// <summary>
    /// The default point (20, 5) lies in the first column near the row's top, away from the delete
    /// button the delete test clicks at the right edge.
    /// </summary>
    static void Click(Control row, int x = 20, int y = 5)
    {
        Call(row, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        Call(row, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    }

    [Fact]
    public void ItemsAddShowsRowsBelowTheHeaderInTheirColumns()
    {
        var list = List("Apple", "Banana", "Cherry");
        SelListRow[] rows = Rows(list);
        // Row text is "Row", a number and the first cell's text: 0 for row 0 and the UserReference
        // 11 or 12 for the others; the first row sits right under the header.
        Assert.Equal(new[] { "Row0:Apple", "Row11:Banana", "Row12:Cherry" }, rows.Select(r => r.Text));
        Assert.Equal(list.HeaderHeight, rows[0].Top);
        Assert.True(rows[1].Top > rows[0].Bottom);
        Assert.Equal(150, rows[0].RowItems[0].Width);   // a zero width runs to the next column
        Assert.Equal(150, rows[0].RowItems[1].Offset);
    }

    [Fact]
    public void ColumnWidthsAreFixedProportionalOrRunToTheNextColumn()
    {
        var list = new SelListBox { Width = 300 };
        list.ColumnCount = 3;
        list.ColumnWidths[0] = 80;
        list.ColumnOffsets[1] = 100;
        // A negative width is proportional: -2 comes back as WidthProportion 2, and only column
        // 0's fixed 80 counts toward FixedColumnsWidth.
        list.ColumnWidths[2] = -2;
        list.ColumnOffsets[2] = 30;
        list.ColumnAlignments[2] = RowItem.Alignments.rightAlign;
        list.Items.Add(Row("a", "b", "c"));
        RowItemArray items = Rows(list)[0].RowItems;
        Assert.Equal(80, items[0].Width);
        // Column 1 has no width of its own; its expected 170 is the list's 300 less its offset of
        // 100 and column 2's offset of 30.
        Assert.Equal(170, items[1].Width);
        Assert.Equal(2, items[2].WidthProportion);
        Assert.Equal(80, Rows(list)[0].FixedColumnsWidth);
    }

    [Fact]
    public void ClickSelectsTheRowAndRaisesSelectedIndexChangedThenRowClicked()
    {
        var list = List("Apple", "Banana");
        Click(Rows(list)[1]);
        // SelectedIndexChanged comes before RowClicked, and the click carries row 1's reference
        // 11.
        Assert.Equal(new[] { "changed 1", "click 1 11" }, log);
        Assert.True(list.GetSelected(1));
    }

    [Fact]
    public void ClickOnTheSelectedRowClearsItAndAThirdClickSelectsItAgain()
    {
        var list = List("Apple", "Banana");
        for (int i = 0; i < 3; i++) Click(Rows(list)[1]);
        // Every click raises RowClicked, while SelectedIndexChanged alternates between 1 and -1 as
        // the same row is selected, cleared and selected again.
        Assert.Equal(new[] { "changed 1", "click 1 11", "changed -1", "click 1 11", "changed 1", "click 1 11" }, log);
        Assert.True(list.GetSelected(1));
    }

    [Fact]
    public void SelectionModesDecideWhatStaysSelected()
    {
        var list = List("Apple", "Banana", "Cherry");
        list.SetSelected(0, true);
        list.SetSelected(2, true);
        // In the default mode, selecting row 2 drops row 0; MultiExtended then keeps both.
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(list.GetSelected));
        list.SelectionMode = SelectionMode.MultiExtended;
        list.SetSelected(0, true);
        Assert.Equal(new[] { true, false, true }, Enumerable.Range(0, 3).Select(list.GetSelected));
        Click(Rows(list)[1]);   // without Control a click selects only its row
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(list.GetSelected));
    }

    [Fact]
    public void UpDownAndLetterKeysMoveTheFocusRow()
    {
        var list = List("Apple", "Banana", "Cherry", "Beech");
        list.SetFocusToRow(0);
        list.Key(Keys.Down);
        list.Key(Keys.Down);
        Assert.Equal(2, list.FocusIndex);
        list.Key(Keys.Up);
        Assert.Equal(1, list.FocusIndex);
        list.Char('b');   // the search starts after the focus row
        // From row 1 the next row starting with b is Beech at 3, not Banana itself; the capital B
        // shows the letter match ignoring case.
        Assert.Equal(3, list.FocusIndex);
        Assert.True(Rows(list)[3].HasFocus && !Rows(list)[1].HasFocus);
    }

    [Fact]
    public void SpaceSelectsTheFocusRowAndEnterOnItRaisesRowDoubleClicked()
    {
        var list = List("Apple", "Banana");
        list.SetFocusToRow(0);
        list.Key(Keys.Return);   // not selected yet: Enter clicks
        list.SetFocusToRow(1);
        list.Key(Keys.Space);
        list.Key(Keys.Return);
        // Enter on an unselected row raises RowClicked with no SelectedIndexChanged, so row 0's
        // click with reference -1 stands alone; Space selects row 1, and Enter on that selected
        // row becomes a double click.
        Assert.Equal(new[] { "click 0 -1", "changed 1", "double 1" }, log);
        Assert.Equal(1, list.SelectedIndex);
    }

    [Fact]
    public void DeleteButtonAndDeleteKeyRaiseDeleteItem()
    {
        var list = List("Apple", "Banana");
        SelListRow row = Rows(list)[1];
        Call(row, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 20, 5, 0));
        Call(row, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 20, 5, 0));   // a right click first
        Click(row, row.Width - 20, row.Height / 2);
        list.SetFocusToRow(1);
        list.Key(Keys.Delete);
        list.SetFocusToRow(0);
        list.Key(Keys.Delete);   // no delete button, nothing raised
        // The right click logs nothing; the left click near the right edge and the Delete key each
        // raise DeleteItem for row 1 without selecting it, and row 0, having no delete button,
        // raises nothing.
        Assert.Equal(new[] { "delete 1 11", "delete 1 11" }, log);
        Assert.False(row.Selected);
    }

    [Fact]
    public void RemoveAtAndClearLeaveTheListConsistent()
    {
        var list = List("Apple", "Banana", "Cherry");
        list.Items.RemoveAt(0);
        Assert.Equal(new[] { "Banana", "Cherry" }, Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i][0].Text));
        SelListRow[] rows = Rows(list);
        // Rows keep their references after RemoveAt, so the row now at index 0 still shows Row11,
        // and the rows close up under the header.
        Assert.Equal(new[] { "Row11:Banana", "Row12:Cherry" }, rows.Select(r => r.Text));
        Assert.Equal(list.HeaderHeight, rows[0].Top);
        Click(rows[1]);
        // The index shifts down to 1, but the reference stays 12.
        Assert.Equal(new[] { "changed 1", "click 1 12" }, log);
        list.Items.Clear();
        // Clear disposes the old row controls and resets SelectedIndex to -1; a row added
        // afterwards starts under the header again.
        Assert.True(rows.All(r => r.IsDisposed));
        Assert.Equal(0, list.Items.Count);
        Assert.Empty(Rows(list));
        Assert.Equal(-1, list.SelectedIndex);
        list.Items.Add(Row("Damson", "x"));
        Assert.Equal(list.HeaderHeight, Rows(list)[0].Top);
    }

    [Fact]
    public void HeaderSetToNullBeforeAnyRowRemovesTheHeader()
    {
        var list = List();
        list.Header = null;
        // With no header the header height is 0, so the first row starts at the top.
        Assert.Equal(0, list.HeaderHeight);
        list.Items.Add(Row("Apple", "x"));
        Assert.Empty(list.Controls[0].Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<SelListRow>()));   // no header row
        Assert.Equal(0, Rows(list)[0].Top);
    }

    [Fact]
    public void RowWithoutGraphicsTakesTheHoverLookWhenThePointerEnters()
    {
        // The second and third constructor arguments are null; entering with the pointer should
        // still give the Hover state.
        var row = new SelListRow(0, null, null) { RowItems = Row("Apple") };
        Call(row, "OnMouseEnter", EventArgs.Empty);
        Assert.Equal(SelListRow.States.Hover, row.State);
    }

    [Fact]
    public void PreferredHeightFollowsMinimumAndPreferredRowCount()
    {
        var list = List("Apple", "Banana");
        int h = list.RowHeight, header = list.HeaderHeight;
        // For n rows the height is n*(h-1) + 2*(n-1) + 1 + header, so 2 rows add 2 and 5 rows add
        // 8; MinimumRowCount 5 raises n above the two items, and PreferredRowCount 3 then brings n
        // to 3 though the minimum is still 5.
        Assert.Equal(2 * (h - 1) + 2 + 1 + header, list.GetPreferredHeight());
        list.MinimumRowCount = 5;
        Assert.Equal(5 * (h - 1) + 8 + 1 + header, list.GetPreferredHeight());
        list.PreferredRowCount = 3;
        Assert.Equal(3 * (h - 1) + 4 + 1 + header, list.GetPreferredHeight());
    }

    [Fact]
    public void SimpleLineDrawsItsColourAndThickness()
    {
        var line = new SimpleLine { Size = new Size(20, 8), LineColor = Color.Red, LineThickness = 4 };
        using (var bmp = new Bitmap(20, 8))
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            Call(line, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 20, 8)));
            // With thickness 4, at x = 10 the first four pixel rows from the top should be red,
            // and rows 4 and 5 should not.
            Assert.Equal(new[] { true, true, true, true, false, false }, Enumerable.Range(0, 6).Select(y => bmp.GetPixel(10, y).ToArgb() == Color.Red.ToArgb()));
        }
    }
}

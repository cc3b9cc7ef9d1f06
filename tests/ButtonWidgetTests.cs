/*
 * Exercises the view's button, check box, date, icon, popup-menu and radio items through a
 * ViewFixture. Most tests add items by kind number, name, corners, flags and an optional template
 * setup, then drive their controls by reflection or PerformClick. They check the "=> ..." answers
 * of f.Call and the "event ..." lines that View.report prints into f.Events. Some click events
 * arrive only after the buttons' pressed look runs out, so those checks poll through await. The
 * last two tests build GraphicButton and GraphicTextButton on their own, without a view.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Corecsharp_nwfview;
using Xunit;

public unsafe class ButtonWidgetTests
{
	/// <summary>
	/// Returns a setup action for f.Add that writes the given name into the template item's image
	/// field; the IntPtr it receives points at the ScreenTemplateItem being built.
	/// </summary>
	private static Action<IntPtr> image(string name) => p => StringConverter.convert(name, &((ScreenTemplateItem*)p)->image);

	/// <summary>
	/// Calls a control's non-public instance handler, looked up by name and by e's runtime type, so
	/// OnKeyUp is given a KeyEventArgs and OnClick plain EventArgs.
	/// </summary>
	private static object raise(object control, string name, EventArgs e) =>
		control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });

	/// <summary>
	/// Reads a non-public instance field; the date test uses it to reach an item's popup.
	/// </summary>
	private static object field(object target, string name) =>
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

	/// <summary>
	/// Lets the buttons' 200 ms pressed look run out until the event is printed.
	/// </summary>
	private static void await(ViewFixture f, string line)
	{
		// Polls at most 100 rounds of 10 ms, about one second, pumping the message loop each round
		// so timers can fire; if the line never shows, the Assert below fails.
		for (int i = 0; i < 100 && !f.Events.Contains(line); i++)
		{
			Application.DoEvents();
			Thread.Sleep(10);
		}
		Assert.Contains(line, f.Events);
	}

	[Fact]
	public void ButtonsAndWidgetsMeasureFromTheirImagesAndReportClicks()
	{
		using (var f = new ViewFixture())
		{
			string png = Path.Combine(Path.GetTempPath(), "address.png");
			new Bitmap(30, 20).Save(png, System.Drawing.Imaging.ImageFormat.Png);
			// Bounds are given as corners, so ok is 80 wide (0 to 80) and next 28 high (30 to 58);
			// only ok carries the 0x4 flag.
			int ok = f.Add(1, "ok", 0, 0, 80, 24, 0x4, image("3070"));
			int next = f.Add(13, "next", 0, 30, 100, 58, 0, image("3071"));
			int names = f.Add(15, "names", 0, 60, 24, 84, 0, image("3072"));
			// For address, getTrueDimensionsById is expected to give 30 by 20, the size of both
			// its PNG and its bounds (30,60 to 60,80).
			int address = f.Add(17, "address", 30, 60, 60, 80, 0, image(png));
			f.Form.Show();
			Assert.Equal("=> 80", f.Call("measureItemWidthById " + ok));
			Assert.Equal("=> 28", f.Call("measureItemHeightById " + next + " 1"));
			Assert.Equal("=> ok 0 0 24 24", f.Call("getTrueDimensionsById " + names));
			Assert.Equal("=> ok 0 0 30 20", f.Call("getTrueDimensionsById " + address));
			// ok is clicked by a Space key-up rather than PerformClick; all four clicks are
			// awaited afterwards because their events come late.
			raise(f.View.findItemById(ok).getControl(), "OnKeyUp", new KeyEventArgs(Keys.Space));
			foreach (int id in new[] { next, names, address })
				((IButtonControl)f.View.findItemById(id).getControl()).PerformClick();
			foreach (int id in new[] { ok, next, names, address })
				await(f, "event click " + id);
		}
	}

	[Fact]
	public void ReturnInCheckBoxIsTheDefaultButtonAndOnlyFlaggedItemsReportDoubleClicks()
	{
		using (var f = new ViewFixture())
		{
			// Only this button has the 0x800 flag, and only its double click is expected among the
			// events.
			int flagged = f.Add(1, "flagged", 0, 0, 80, 24, 0x800);
			int plain = f.Add(1, "plain", 0, 30, 80, 54);
			f.Add(4, "agree", 0, 60, 100, 80);
			// A Return key press in the agree item is expected to print defaultButton, the line
			// View.triggerDefaultButton reports.
			raise(f.Item("agree").getControl(), "OnKeyPress", new KeyPressEventArgs('\r'));
			raise(f.View.findItemById(flagged).getControl(), "OnDoubleClick", EventArgs.Empty);
			raise(f.View.findItemById(plain).getControl(), "OnDoubleClick", EventArgs.Empty);
			Assert.Contains("event defaultButton", f.Events);
			Assert.Contains("event doubleClick " + flagged, f.Events);
			Assert.DoesNotContain("event doubleClick " + plain, f.Events);
		}
	}

	[Fact]
	public void DateWidgetOpensTheCalendarOnTodayAndReportsTheChosenDate()
	{
		using (var f = new ViewFixture())
		{
			int id = f.Add(21, "date", 0, 0, 24, 24, 0, image("3072"));
			f.Form.Show();
			NWFViewItem item = f.View.findItemById(id);
			raise(item.getControl(), "OnClick", EventArgs.Empty);
			// The popup is a private field of the item; its first entry hosts the MonthCalendar,
			// which should open on today.
			var popup = (ToolStripDropDown)field(item, "popup");
			var calendar = (MonthCalendar)((ToolStripControlHost)popup.Items[0]).Control;
			Assert.True(popup.Visible);
			Assert.Equal(DateTime.Today, calendar.SelectionStart);
			// Selecting a date is expected to print it in View.dateChosen's yyyy-MM-dd form and to
			// close the popup.
			raise(calendar, "OnDateSelected", new DateRangeEventArgs(new DateTime(2024, 2, 29), new DateTime(2024, 2, 29)));
			Assert.Contains("event date " + id + " 2024-02-29", f.Events);
			Assert.False(popup.Visible);
		}
	}

	[Fact]
	public void IconItemShowsTheIconItsTemplateNamesAtTheSystemIconSize()
	{
		using (var f = new ViewFixture())
		{
			// The template gives an icon id through controlDrawIconID; the item should measure 32
			// by 32 though its bounds are 40 by 40, and one pixel of its image is compared with
			// SystemIcons.Warning scaled to 32 by 32.
			int id = f.Add(22, "icon", 0, 0, 40, 40, 0, p => ((ScreenTemplateItem*)p)->controlDrawIconID = 32515);
			Assert.Equal("=> ok 0 0 32 32", f.Call("getTrueDimensionsById " + id));
			var shown = (Bitmap)((Label)f.Item("icon").getControl()).Image;
			Assert.Equal(new Bitmap(SystemIcons.Warning.ToBitmap(), 32, 32).GetPixel(16, 20), shown.GetPixel(16, 20));
		}
	}

	[Fact]
	public void PopupMenuShowsTheEntriesAndReportsPrefixAndId()
	{
		using (var f = new ViewFixture())
		{
			f.Add(15, "names", 0, 0, 24, 24, 0, image("3072"));
			f.Form.Show();
			// The command carries the prefix and then id=text entries split by '|'; clicking the
			// second entry should report the prefix and that entry's id, as View.popupMenuChosen
			// prints them.
			Assert.Equal("=> ok", f.Call("names showPopupMenu pick 41=John Smith|42=Mary Jones"));
			ToolStripItemCollection entries = f.Item("names").popupMenu.Items;
			Assert.Equal(new[] { "John Smith", "Mary Jones" }, new[] { entries[0].Text, entries[1].Text });
			entries[1].PerformClick();
			Assert.Contains("event popup pick 42", f.Events);
		}
	}

	[Fact]
	public void RadioButtonsClearTheirGroupAndTabLeavesIt()
	{
		using (var f = new ViewFixture())
		{
			f.Add(5, "single", 0, 0, 100, 20);
			int married = f.Add(5, "married", 0, 30, 100, 50);
			f.Add(5, "widowed", 0, 60, 100, 80);
			f.Add(4, "after", 0, 90, 100, 110);
			f.Form.Show();
			// Turns single on first, so the click on married has a group member to clear.
			f.Call("single setState true");
			((RadioButton)f.Item("married").getControl()).PerformClick();
			await(f, "event click " + married);
			Assert.Equal("=> False", f.Call("single getState"));
			// Turning single back on should in turn clear married.
			Assert.Equal("=> ok", f.Call("single setState true"));
			Assert.Equal("=> True", f.Call("single getState"));
			Assert.Equal("=> False", f.Call("married getState"));
			// Only married and widowed become tab stops, so a Tab from single that stopped inside
			// the group would land on one of them; the test expects it to pass on to after.
			foreach (string name in new[] { "married", "widowed" })
				f.Item(name).getControl().TabStop = true;
			f.Item("single").getControl().Select();
			// ProcessTabKey is non-public; true asks for the forward direction.
			typeof(NWFMainForm).GetMethod("ProcessTabKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f.Form, new object[] { true });
			Assert.Same(f.Item("after").getControl(), f.Form.ActiveControl);
		}
	}

	[Fact]
	public void TabHelperSkipsItsOwnGroupButStopsAtAnotherGroup()
	{
		using (var f = new ViewFixture())
		{
			f.Add(5, "a", 0, 0, 100, 20);
			f.Add(5, "b", 0, 30, 100, 50);
			f.Add(5, "other", 0, 60, 100, 80);
			// Writing the private group field puts other in a group of its own while a and b keep
			// theirs, so the helper should pass over b and stop at other.
			typeof(NWFRadioButtonItem).GetField("group", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f.Item("other"), "other");
			f.Form.Show();
			Control next = new RadioButtonTabFocusHelper().getNextControlInTabOrderNotInGroup(f.Form, f.Item("a").getControl(), true);
			Assert.Same(f.Item("other").getControl(), next);
		}
	}

	[Fact]
	public void ButtonsHandTheirDialogResultToTheirForm()
	{
		// Each button goes on a fresh form, and its click should copy its DialogResult onto that
		// form.
		foreach (Control button in new Control[] { new GraphicButton { DialogResult = DialogResult.OK }, new GraphicTextButton { DialogResult = DialogResult.Cancel } })
		{
			using (var form = new Form())
			{
				form.Controls.Add(button);
				raise(button, "OnClick", EventArgs.Empty);
				Assert.Equal(((IButtonControl)button).DialogResult, form.DialogResult);
			}
		}
	}

	[Fact]
	public void GraphicButtonImageFollowsHoverPressedAndDisabledStates()
	{
		Image normal = new Bitmap(1, 1), hover = new Bitmap(1, 1), pressed = new Bitmap(1, 1), inactive = new Bitmap(1, 1);
		var button = new GraphicButton { normalImage = normal, hoverImage = hover, selectedImage = pressed, inactiveImage = inactive };
		// Each check raises OnPaint before reading Image, as the test expects the image for the
		// current state to be set by a paint.
		Func<Image> shown = () => { raise(button, "OnPaint", new PaintEventArgs(Graphics.FromImage(new Bitmap(1, 1)), Rectangle.Empty)); return button.Image; };
		Assert.Same(normal, shown());
		raise(button, "OnMouseEnter", EventArgs.Empty);
		Assert.Same(hover, shown());
		raise(button, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
		Assert.Same(pressed, shown());
		// Disabling should win over the hover and pressed states that are still in effect.
		button.Enabled = false;
		Assert.Same(inactive, shown());
	}
}

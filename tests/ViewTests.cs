/*
 * Tests NWFView and NWFMainForm through ViewFixture: menus and the Edit menu, item lookups, static
 * text painting, dirty flags, focus, visibility, form bounds, drawing suspension, fonts, tooltips,
 * dialogs and closing. Most checks call the view's public methods and inspect the form's WinForms
 * controls or the events printed to the console. Private or protected members (OnPaint, the
 * suspend counter) are reached by reflection. Bounds tests depend on the menu bar, whose height is
 * added to or removed from the given rectangles.
 */
using System.Drawing;
using System.Windows.Forms;
using Corecsharp_nwfview;
using Xunit;

public unsafe class ViewTests
{
	[Fact]
	public void MenuChoicePrintsItsIdAndEditMenuFollowsFocusedItem()
	{
		using (var f = new ViewFixture())
		{
			f.View.addMenuToView("Edit", 5100);
			// Seven submenu ids, 5101 to 5107, go under Edit; clicking one prints its id as a menu
			// event.
			for (int id = 5101; id <= 5107; id++)
				f.View.addSubMenuToMenuID(5100, "item" + id, id);
			f.Add(2, "label", 0, 0, 100, 20);
			f.Add(9, "field", 0, 30, 100, 50);
			var menu = f.Form.getMenu();
			((ToolStripMenuItem)menu.getItemById(5101)).PerformClick();
			Assert.Contains("event menu 5101", f.Events);
			f.View.updateMenuEditControl();   // no item in focus: all seven disabled
			for (int id = 5101; id <= 5107; id++)
				Assert.False(((ToolStripMenuItem)menu.getItemById(id)).Enabled);

			f.View.setItemInFocus(f.Item("label"));
			f.View.updateMenuEditControl();
			// With the type 2 label in focus, 5103 stays disabled, while the type 9 field enables
			// 5106.
			Assert.False(((ToolStripMenuItem)menu.getItemById(5103)).Enabled);
			f.View.setItemInFocus(f.Item("field"));
			f.View.updateMenuEditControl();
			Assert.True(((ToolStripMenuItem)menu.getItemById(5106)).Enabled);
		}
	}

	[Fact]
	public void LookupsByNameIdTypeAndFlags()
	{
		using (var f = new ViewFixture())
		{
			int id = f.Add(4, "agree", 0, 0, 100, 20, flags: 0x1000);
			Assert.Equal(id, f.View.getItemIdByName("agree"));
			Assert.Equal(-1, f.View.getItemIdByName("nothing"));
			Assert.Equal(4, f.View.getTypeById(id));
			Assert.Equal(0x1000u, f.View.getItemFlags(id));
			// An unknown id gives an NWFNullItem, not null, and getTypeById returns -1 for it,
			// just as getItemIdByName gives -1 for an unknown name.
			Assert.IsType<NWFNullItem>(f.View.findItemById(99));
			Assert.Equal(-1, f.View.getTypeById(99));
			Assert.Equal("=> 4", f.Call("getTypeById " + id));
		}
	}

	[Fact]
	public void StaticTextLaysOutInTheLabelsWidthWhenOnlyPartIsRepainted()
	{
		using (var f = new ViewFixture())
		{
			f.Add(2, "plain", 0, 0, 200, 40);
			f.Add(2, "dotted", 0, 50, 200, 70, flags: 0x8);
			foreach (string name in new[] { "plain", "dotted" })
			{
				Control label = f.Item(name).getControl();
				label.Text = "Wide words";
				using (var bmp = new Bitmap(200, 40))
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(Color.White);
					// OnPaint gets a clip rectangle only 10 pixels wide. Text must still be laid
					// out across the label's full 200 pixels, so both words stay on the first line
					// and ink appears past x = 40.
					label.GetType().GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(label, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 10, 40)) });
					int lastInk = 0;
					for (int x = 0; x < 200; x++)
						for (int y = 0; y < label.Font.Height; y++)
							if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) lastInk = x;
					Assert.True(lastInk > 40, name + ": both words on the first line");
				}
			}
		}
	}

	[Fact]
	public void DirtyFlagsOfItemsAndView()
	{
		using (var f = new ViewFixture())
		{
			int a = f.Add(4, "a", 0, 0, 100, 20);
			f.Add(4, "b", 0, 30, 100, 50);
			Assert.False(f.View.viewIsDirty());
			f.View.markItemDirty(a);
			Assert.True(f.View.itemIsDirty(a));
			Assert.True(f.View.viewIsDirty());
			f.View.markViewClean();
			Assert.False(f.View.viewIsDirty());
		}
	}

	[Fact]
	public void FocusFirstItemPrefersAttentionOverEnter()
	{
		using (var f = new ViewFixture())
		{
			f.Add(4, "enter", 0, 0, 100, 20, flags: 0x20000);
			int wanted = f.Add(9, "attention", 0, 30, 100, 50, flags: 0x1000);
			Assert.Equal(-1, f.View.getItemInFocusId());   // nothing has had focus yet
			f.Form.Show();
			f.View.focusFirstItem();
			// The item flagged 0x1000 gets focus over the one flagged 0x20000, even though that
			// one was added first.
			Assert.Equal(wanted, f.View.getItemInFocusId());
			f.View.setItemInFocus(f.Item("enter"));
			// Focusing the type 4 item flagged 0x20000 still reports -1 as the focused id.
			Assert.Equal(-1, f.View.getItemInFocusId());
		}
	}

	[Fact]
	public void HideShowEnableAndTitle()
	{
		using (var f = new ViewFixture())
		{
			int id = f.Add(4, "box", 0, 0, 100, 20);
			f.Form.Show();
			NWFViewItem item = f.View.findItemById(id);
			item.hide();
			Assert.True(item.isHidden());
			Assert.False(item.getControl().Visible);
			item.show();
			Assert.True(item.getControl().Visible);
			f.View.enableView(false);
			Assert.False(f.Form.Enabled);
			f.View.setTitle("A title");
			Assert.Equal("A title", f.Form.Text);
		}
	}

	[Fact]
	public void FormBoundsLeaveOutTheMenu()
	{
		using (var f = new ViewFixture())
		{
			f.View.addMenuToView("File", 5000);
			tagRECT size = new tagRECT { right = 400, bottom = 300 };
			f.View.setFormBounds(&size);
			int menu = f.Form.getMenu().getHeight();
			// setFormBounds takes the content size, so the client height is 300 plus the menu
			// height; getFormBounds subtracts the menu again.
			Assert.Equal(300 + menu, f.Form.ClientSize.Height);
			tagRECT bounds;
			f.View.getFormBounds(&bounds);
			Assert.Equal(300, bounds.bottom);
			Assert.Equal(400, bounds.right);
		}
	}

	[Fact]
	public void NestedSuspendDrawingResumesOnlyAtTheOutermost()
	{
		using (var f = new ViewFixture())
		{
			f.View.suspendDrawing();
			f.View.suspendDrawing();
			f.View.resumeDrawing();
			// Each suspend raises the form's counter and each resume lowers it, so drawing resumes
			// only when it returns to 0.
			Assert.Equal(1, suspendCount(f.Form));
			f.View.resumeDrawing();
			Assert.Equal(0, suspendCount(f.Form));
		}
	}

	private static int suspendCount(NWFMainForm form) =>
		(int)typeof(NWFMainForm).GetField("suspendDrawCounter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);

	[Fact]
	public void CheckFontNameKnowsInstalledFonts()
	{
		using (var f = new ViewFixture())
		{
			Assert.True(f.View.checkFontName(FontFamily.GenericSansSerif.Name));
			Assert.False(f.View.checkFontName("Zorblax Nonesuch"));
		}
	}

	[Fact]
	public void TooltipIsTheItemsOwnTextElseItsName()
	{
		using (var f = new ViewFixture())
		{
			f.Add(4, "plain", 0, 0, 100, 20);
			f.Add(4, "tipped", 0, 30, 100, 50, fields: p => StringConverter.convert("Own text", &((ScreenTemplateItem*)p)->toolTip));
			ToolTip tips = f.Form.getToolTipProvider();
			Assert.Equal("Own text", tips.GetToolTip(f.Item("tipped").getControl()));
			// An item without its own tooltip text uses its name as the tooltip.
			Assert.Equal("plain", tips.GetToolTip(f.Item("plain").getControl()));
		}
	}

	[Fact]
	public void DialogHasNoMenuAndItsPanelFillsIt()
	{
		using (var f = new ViewFixture(dialog: true))
		{
			Assert.Null(f.Form.getMenu());
			f.Form.ClientSize = new Size(300, 200);
			// Without a menu the top panel covers the whole client area.
			Assert.Equal(f.Form.ClientRectangle, f.Form.getTopPanel().Bounds);
		}
	}

	[Fact]
	public void ClosingTheWindowReportsTheCloseRequest()
	{
		using (var f = new ViewFixture())
		{
			f.Form.Show();
			f.View.closeView();
			Assert.Contains("event close", f.Events);
		}
	}

	[Fact]
	public void MoveControlAndGetWindowRectUseTheMenuOffset()
	{
		using (var f = new ViewFixture())
		{
			f.View.addMenuToView("File", 5000);
			var control = new Button();
			tagRECT box = new tagRECT { left = 5, top = 10, right = 55, bottom = 30 };
			f.Form.moveControl(control, &box);
			// moveControl pushes the top down by the menu height, and getControlRect takes it off
			// again, giving back the rectangle as passed.
			Assert.Equal(10 + f.Form.getMenu().getHeight(), control.Top);
			tagRECT back;
			f.Form.getControlRect(control, &back);
			Assert.Equal(10, back.top);
			Assert.Equal(30, back.bottom);
		}
	}
}

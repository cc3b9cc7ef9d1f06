/*
 * Tests the guidebook item. guidebook adds a type 20 item, hands it topics as alternating
 * title|content pairs and returns it. click finds the topic's link label anywhere in the control
 * tree and passes its first link to handleLinkClick. shown reads the text held by the native Paige
 * window, or null when no PaigeControl exists. The tests check that links open, close and switch
 * content, that a lone topic opens at once, and that height and copying behave as expected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public unsafe class GuidebookTests
{
	private static NWFGuidebookItem guidebook(ViewFixture f, string topics, int paigeFlags = 4)
	{
		f.Add(20, "guide", 0, 0, 300, 200, fields: p => ((ScreenTemplateItem*)p)->itemTypeFlags = paigeFlags);
		Assert.Equal("=> ok", f.Call("guide setGuideHelpTabContent " + topics));
		return (NWFGuidebookItem)f.Item("guide");
	}

	/// <summary>
	/// The tree is walked depth-first and children's matches come before the control itself, so
	/// results keep the controls' own order.
	/// </summary>
	private static T[] all<T>(Control control) where T : Control =>
		control.Controls.Cast<Control>().SelectMany(all<T>).Concat(control is T t ? new[] { t } : new T[0]).ToArray();

	private static void click(NWFGuidebookItem item, string topic) =>
		item.handleLinkClick(null, new LinkLabelLinkClickedEventArgs(all<LinkLabel>(item.getControl()).Single(l => l.Text.EndsWith(topic)).Links[0]));

	private static string shown(NWFGuidebookItem item)
	{
		PaigeControl paige = all<PaigeControl>(item.getControl()).SingleOrDefault();
		// The content is looked up in Module1.paigeWindows by the PaigeControl's native window
		// handle.
		return paige == null ? null : Module1.paigeWindows[(IntPtr)paige.getNativeWindow()].content;
	}

	[Fact]
	public void TopicLinksOpenCloseAndSwitchTheShownContent()
	{
		using (var f = new ViewFixture())
		{
			NWFGuidebookItem item = guidebook(f, "Wills|A will.|Trusts|A trust.");
			Assert.Equal(new[] { "Topics", "Legal" }, all<TabPage>(item.getControl()).Select(p => p.Text));
			Assert.Equal(new[] { "+ Wills", "+ Trusts" }, all<LinkLabel>(item.getControl()).Select(l => l.Text));
			Assert.Null(shown(item));
			click(item, "Wills");
			Assert.Equal("A will.", shown(item));
			click(item, "Trusts");
			Assert.Equal("A trust.", shown(item));
			// A link reads "+" while its topic is closed and "-" while open. Opening Trusts closes
			// Wills, and clicking an open topic again removes the Paige control.
			Assert.Equal(new[] { "+ Wills", "- Trusts" }, all<LinkLabel>(item.getControl()).Select(l => l.Text));
			click(item, "Trusts");
			Assert.Null(shown(item));
			Assert.False(item.canCopySelectedText());
		}
	}

	[Fact]
	public void ALoneTopicIsShownAtOnceAndStays()
	{
		using (var f = new ViewFixture())
		{
			NWFGuidebookItem item = guidebook(f, "Only|The only one.");
			Assert.Equal("The only one.", shown(item));
			click(item, "Only");
			Assert.Equal("The only one.", shown(item));
			Assert.True(item.canCopySelectedText());
		}
	}

	[Fact]
	public void HeightFollowsTheOpenContentAndCopyFollowsFlag4()
	{
		using (var f = new ViewFixture())
		{
			f.View.addMenuToView("Edit", 5100);
			f.View.addSubMenuToMenuID(5100, "Copy", 5103);
			f.Form.getTopPanel().Height = 10;
			NWFGuidebookItem item = guidebook(f, "Short|one line|Long|a\nb\nc\nd");
			// Height is measured with no topic open, with a one-line topic open, then with a
			// four-line topic open, and must grow at each step.
			int closed = item.measureHeight(0);
			click(item, "Short");
			int oneLine = item.measureHeight(0);
			click(item, "Long");
			Assert.True(closed < oneLine && oneLine < item.measureHeight(0));

			f.View.setItemInFocus(item);
			f.View.updateMenuEditControl();
			// With the guidebook in focus and itemTypeFlags 4, the Copy item 5103 is enabled, and
			// choosing it copies the open topic's whole text.
			Assert.True(((ToolStripMenuItem)f.Form.getMenu().getItemById(5103)).Enabled);
			Clipboard.Clear();
			f.View.menuChosen(5103);
			Assert.Equal("a\nb\nc\nd", Clipboard.GetText());

			Clipboard.Clear();
			// With itemTypeFlags 0, copying is refused and copy leaves the clipboard empty.
			NWFGuidebookItem noCopy = guidebook(f, "Only|text", paigeFlags: 0);
			Assert.False(noCopy.canCopySelectedText());
			noCopy.copy();
			Assert.False(Clipboard.ContainsText());
		}
	}

	[Fact]
	public void ClosingTheScreenShutsThePaigeControlDownOnce()
	{
		using (var f = new ViewFixture())
		{
			NWFGuidebookItem item = guidebook(f, "Only|text");
			PaigeControl paige = all<PaigeControl>(item.getControl()).Single();
			Module1.PaigeWindow window = Module1.paigeWindows[(IntPtr)paige.getNativeWindow()];
			f.Form.Show();
			// closeView disposes the item's control. The later destroyGuidebook and the extra
			// shutdownNativeControl call must not shut the window down a second time, so the count
			// stays at 1.
			f.View.closeView();
			Assert.True(item.getControl().IsDisposed);
			item.destroyGuidebook();
			paige.shutdownNativeControl();
			Assert.Equal(1, window.shutdowns);
		}
	}
}

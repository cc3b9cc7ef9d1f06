/*
 * Runs the guidebook item's help display: a panel holding a two-tab control, whose Topics tab
 * lists one link per help topic in a scrolling layout and whose Legal tab shows a single label.
 * Setting topic content rebuilds the links; opening a topic converts its text to a native string,
 * hands it to the single Paige control and moves that control to just below the topic's link, and
 * closing removes it again. The scroll methods reach the scrolling panel as the layout panel's
 * parent, and destroyGuidebook disposes the controls and frees the native content source.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CoreCsharpControls;

partial class NWFGuidebookItem
{
  /// <summary>
  /// The help tab scrolls a TableLayoutPanel named "HelpLayoutPanel" that holds one link a topic
  /// and, under the open topic's link, the Paige control; the Paige flags are the item type flags.
  /// </summary>
  unsafe public NWFGuidebookItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    control = new Panel();
    tableFlowLayout = new TableLayoutPanel();
    tableFlowLayout.Dock = DockStyle.Fill;
    control.Controls.Add(tableFlowLayout);
    tabControl = new FlatTabControl();
    tabControl.Dock = DockStyle.Fill;
    tableFlowLayout.Controls.Add(tabControl);
    TabPage helpTabPage = new TabPage("Topics");
    legalHelpTabPage = new TabPage("Legal");
    // The Legal tab's only child is this label; setTabContent writes into Controls[0].
    legalHelpTabPage.Controls.Add(new Label { Dock = DockStyle.Fill });
    tabControl.TabPages.Add(helpTabPage);
    tabControl.TabPages.Add(legalHelpTabPage);
    VScrollExposingPanel scrollPanel = new VScrollExposingPanel { Dock = DockStyle.Fill, AutoScroll = true };
    helpTabPage.Controls.Add(scrollPanel);
    // Its parent is scrollPanel, which the scroll methods below reach through
    // helpLayoutPanel.Parent.
    helpLayoutPanel = new TableLayoutPanel { Text = "HelpLayoutPanel", Dock = DockStyle.Top, AutoSize = true, ColumnCount = 1 };
    scrollPanel.Controls.Add(helpLayoutPanel);
    // Made once and placed in no container here; openHelpTopic inserts it and closeHelpTopic
    // removes it.
    helpPaigeControl = new PaigeControl(view, sti->itemTypeFlags) { AutoSize = true, Dock = DockStyle.Fill };
    activeHelpTopic = "";
    // A closed topic's link starts with "+ ", the open one's with "- ".
    openTopicSignifier = "+ ";
    closeTopicSignifier = "- ";
  }

  public override void initializeControl()
  {
    base.initializeControl();
    helpPaigeControl.registerControl(getItemID());
    helpPaigeControl.setPaigeProperties();
  }

  /// <summary>
  /// topics is a GCHandle to an ArrayList of helpTopicType; the list is copied. A lone topic is
  /// shown at once.
  /// </summary>
  unsafe public override void setGuideHelpTabContent(std.NativeContentList* newContent)
  {
    curHelpTopics = new ArrayList((ArrayList)GCHandle.FromIntPtr(newContent->topics).Target);
    activeHelpTopic = "";
    // Clearing also drops the Paige control if a topic was open.
    helpLayoutPanel.Controls.Clear();
    foreach (helpTopicType topic in curHelpTopics)
    {
      LinkLabel link = new LinkLabel { AutoSize = true, Text = openTopicSignifier + topic.topicName };
      // LinkData keeps the bare name, so findTopicLink still matches after the prefix switches
      // between "+ " and "- ".
      link.Links[0].LinkData = topic.topicName;
      link.LinkClicked += handleLinkClick;
      helpLayoutPanel.Controls.Add(link);
    }
    if (curHelpTopics.Count == 1)
    {
      openHelpTopic(((helpTopicType)curHelpTopics[0]).topicName);
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// The engine-call route for the topics: "name|content|name|content...".
  /// </summary>
  unsafe public void setGuideHelpTabContent(String topics)
  {
    ArrayList list = new ArrayList();
    String[] parts = topics.Split('|');
    // Names and contents alternate; "a|x|b|y" gives topics a and b, while in "a|x|b" the trailing
    // b has no content and is dropped (i = 2 fails 3 < 3). An empty string yields no topics.
    for (Int32 i = 0; i + 1 < parts.Length; i += 2)
    {
      list.Add(new helpTopicType { topicName = parts[i], topic = parts[i + 1] });
    }
    // The handle lives only for this call; the other overload copies the list, so curHelpTopics
    // outlives the freed handle.
    GCHandle handle = GCHandle.Alloc(list);
    std.NativeContentList content = new std.NativeContentList { topics = GCHandle.ToIntPtr(handle) };
    setGuideHelpTabContent(&content);
    handle.Free();
  }

  unsafe public override void setTabContent(std.cp* newContent)
  {
    legalHelpTabPage.Controls[0].Text = StringConverter.convert(newContent);
    GC.KeepAlive(this);
  }

  public override void refreshWithPrintOptions()
  {
    helpPaigeControl.refreshWithPrintOptions();
    GC.KeepAlive(this);
  }

  public override Boolean isScrollingVertically()
  {
    return ((VScrollExposingPanel)helpLayoutPanel.Parent).isScrollingVertically();
  }

  public override Int32 getVerticalScrollbarValue()
  {
    return ((ScrollableControl)helpLayoutPanel.Parent).VerticalScroll.Value;
  }

  public override void setVerticalScrollbarValue(Int32 newValue)
  {
    ((ScrollableControl)helpLayoutPanel.Parent).VerticalScroll.Value = newValue;
  }

  /// <summary>
  /// Shows the topic's content in the Paige control under its link.
  /// </summary>
  unsafe public void openHelpTopic(String topicName)
  {
    LinkLabel link = findTopicLink(topicName);
    foreach (helpTopicType topic in curHelpTopics)
    {
      // A name with no link shown does nothing, since link is null.
      if (topic.topicName == topicName && link != null)
      {
        link.Text = closeTopicSignifier + topicName;
        std.cp pml = new std.cp();
        StringConverter.convert(topic.topic, &pml);
        setPaigeContent(&pml);
        // At capacity 16 or more the characters were put on the heap, so they are freed once the
        // Paige control has been given them; shorter strings sit inside pml.
        if (pml.capacity >= 16)
        {
          Marshal.FreeHGlobal(pml.heap);
        }
        // Placed right after its link: a link at child index 2 puts the Paige control at 3.
        helpPaigeControlIndex = helpLayoutPanel.Controls.GetChildIndex(link) + 1;
        helpLayoutPanel.Controls.Add(helpPaigeControl);
        helpLayoutPanel.Controls.SetChildIndex(helpPaigeControl, helpPaigeControlIndex);
      }
    }
    // GC.KeepAlive keeps this item reachable until this point of the method.
    GC.KeepAlive(this);
  }

  /// <summary>
  /// An unknown name (such as "" when nothing is open) changes nothing.
  /// </summary>
  public void closeHelpTopic(String topicName)
  {
    LinkLabel link = findTopicLink(topicName);
    if (link != null)
    {
      link.Text = openTopicSignifier + topicName;
      helpLayoutPanel.Controls.Remove(helpPaigeControl);
    }
    GC.KeepAlive(this);
  }

  private LinkLabel findTopicLink(String topicName)
  {
    foreach (Control child in helpLayoutPanel.Controls)
    {
      LinkLabel link = child as LinkLabel;
      if (link != null && (String)link.Links[0].LinkData == topicName)
      {
        return link;
      }
    }
    return null;
  }

  /// <summary>
  /// Disposing the Paige control shuts it down (once); the content source is freed.
  /// </summary>
  unsafe public void destroyGuidebook()
  {
    // Disposed on its own because it is inside the panel only while a topic is open, so disposing
    // the panel would not always reach it.
    helpPaigeControl.Dispose();
    control.Dispose();
    Module1.delete(source, (uint)sizeof(GuidebookContentSource));
    // Nulled so a second call passes null to Module1.delete, which then frees nothing.
    source = null;
  }
}

partial class PaigeControl
{
  unsafe public void setPaigeContent(std.cp* pml, Boolean isPrintPreview)
  {
    Module1.SetPaigeControlScreenItemContent(this.getNativeWindow(), pml, isPrintPreview);
    GC.KeepAlive(this);
  }
}

using System;
using System.Collections;
using System.Windows.Forms;
using CoreCsharpControls;

/// <summary>
/// This is the internal class which carries out the construction of
/// the tabbed panel containing guidebook content (subject topics, 
/// legal notices etc).
/// </summary>
partial class NWFGuidebookItem : NWFViewItem
{
  private Control control;
  private TableLayoutPanel tableFlowLayout;
  private FlatTabControl tabControl;
  private PaigeControl helpPaigeControl;
  private int helpPaigeControlIndex;
  private TableLayoutPanel helpLayoutPanel;
  unsafe private GuidebookContentSource* source;
  private ArrayList curHelpTopics;
  private String activeHelpTopic;
  private TabPage legalHelpTabPage;

  private String openTopicSignifier;
  private String closeTopicSignifier;

  public override void addToContainer(ControlContainer container)
  {
    this.container = container;
    container.addControl(control);
    GC.KeepAlive(this);
  }

  public override void removeFromContainer()
  {
    container.removeControl(control);
    this.container = null;
  }

  unsafe public override void getRect(tagRECT* box)
  {
    container.getControlRect(control, box);
    GC.KeepAlive(this);
  }

  unsafe public override void move(tagRECT* box)
  {
    container.moveControl(control, box);

    // The user moving/resizing this control will likely change the width 
    // of this form and width is the only property that controls the 
    // height of the one of the TableLayoutPanels we're using. So we need
    // to force a recalc of the layout.
    if (helpLayoutPanel != null)
    {
      helpLayoutPanel.PerformLayout();
    }

    GC.KeepAlive(this);
  }

  /// <summary>
  /// Falls back to zero until the help panel exists, so tabControl and control.Parent are only read
  /// once the layout has been built.
  /// </summary>
  public override Int32 measureHeight(Int32 desiredLines)
  {
    if (helpLayoutPanel == null)
    {
      return 0;
    }

    // The 50 is a fixed allowance added on top of the panel height, tab strip offset, vertical
    // padding and tab header height.
    Int32 ThisHeight = helpLayoutPanel.Height + tabControl.Top +
      helpLayoutPanel.Padding.Bottom + helpLayoutPanel.Padding.Top +
      tabControl.ItemSize.Height + 50;

    // Never report less than the height of the parent/container
    if (ThisHeight < control.Parent.Height)
    {
      ThisHeight = control.Parent.Height;
    }

    GC.KeepAlive(this);
    return ThisHeight;
  }

  
  
  public override void forceRedraw()
  {
    getControl().Refresh();
    GC.KeepAlive(this);
  }

  public override Boolean canCopySelectedText()
  {
    Boolean retVal = someTopicIsOpen() && helpPaigeControl.canCopySelectedText();

    GC.KeepAlive(this);
    return retVal;
  }

  unsafe public override void copy()
  {
    if (someTopicIsOpen())
    {
      helpPaigeControl.copy();
    }

  }
  
  public override Control getControl()
  {
    return control;
  }

  /// <summary>
  /// Toggles topics: clicking the open topic closes it, clicking another closes the current one
  /// before opening the new one.
  /// </summary>
  public void handleLinkClick(Object sender, LinkLabelLinkClickedEventArgs e)
  {
    String clickedTopic = e.Link.LinkData as String;

    // Only bother if we're not the only available topic
    if (curHelpTopics.Count > 1)
    {
      // Clicked topic is the already-open topic - we already know
      // it's possible to close because of the preflight check in this
      // function - so let's just close it and clear the active tracker.
      if (activeHelpTopic == clickedTopic)
      {
        closeHelpTopic(activeHelpTopic);
        activeHelpTopic = "";
      }
      // Clicked topic is a different one - do close/open juggle
      else
      {
        closeHelpTopic(activeHelpTopic);
        activeHelpTopic = clickedTopic;
        openHelpTopic(clickedTopic);
      }
    }
  }

  
  
  /// <summary>
  /// A lone topic counts as open even when activeHelpTopic is empty, because it is always
  /// displayed.
  /// </summary>
  private Boolean someTopicIsOpen()
  {
    // There is no active help topic because nothing has been open yet,
    // or what was open has been closed, and there isn't a single topic
    // that is always shown.
    if (activeHelpTopic == "" &&
      (curHelpTopics == null || curHelpTopics.Count != 1))
    {
      GC.KeepAlive(this);
      return false;
    }

    GC.KeepAlive(this);
    return true;
  }

  unsafe private void setPaigeContent(std.cp* pml)
  {
    helpPaigeControl.setPaigeContent(pml, false);
    GC.KeepAlive(this);
  }

  /// <summary>
  /// The guidebook is torn down only on explicit disposal; base.Dispose runs even if that teardown
  /// throws.
  /// </summary>
  protected override void Dispose(Boolean disposing)
  {
    try
    {
      if (disposing)
      {
        destroyGuidebook();
      }
    }
    finally
    {
      base.Dispose(disposing);
    }
  }
}

/*
 * Wraps the custom SelListBox in view items for list screens. NWFSelectListItem and NWFAddListItem
 * each build a SelListBox and forward its row-click and delete events to the view as rowChosen and
 * rowDeleted, with the item ID and row index; the subclasses of NWFAddListItem only change how
 * that list is set up and how rows are added. Text arrives as std.cp pointers that StringConverter
 * turns into row text, and the row indices that appendLine returns are positions in control.Items,
 * which setLine, selectLine and clearLines take back. NWFListItem puts its list inside a
 * ContainerControl and hands that wrapper to the view's container, so the wrapper's padding can
 * show an error border. Most methods end with GC.KeepAlive(this), so the item stays reachable
 * until the call returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreCsharpControls;

partial class NWFSelectListItem : NWFViewItem
{
  /// <summary>
  /// Created by the constructor in the other part of this partial class; the methods below use it
  /// without null checks.
  /// </summary>
  protected SelListBox control;

  public override void addToContainer(ControlContainer container)
  {
    // The container is kept so that removeFromContainer, getRect and move reach the same
    // ControlContainer later.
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
    GC.KeepAlive(this);
  }

  public override Int32 measureHeight(Int32 desiredLines)
  {
    // With a requested line count, the height is rows times RowHeight plus 2; for example,
    // RowHeight 20 and 5 lines give 102. Zero or a negative count falls back to the list's current
    // height.
    if (desiredLines > 0)
    {
      Int32 returnVal = this.control.RowHeight * desiredLines + 2;
      GC.KeepAlive(this);
      return returnVal;
    }
    Int32 defaultRetVal = this.control.Height;
    GC.KeepAlive(this);
    return defaultRetVal;
  }

  public override Int32 measureWidth()
  {
    Int32 retVal = this.control.Width;
    GC.KeepAlive(this);
    return retVal;
  }

  unsafe public override Int32 appendLine(std.cp* theLine)
  {
    // Each row is a RowItemArray holding one RowItem. Select-list rows get a delete button, whose
    // clicks reach rowDeleted through the DeleteItem handler set in the constructor.
    RowItemArray newArray = new RowItemArray();
    RowItem item = new RowItem();

    item.Text = StringConverter.convert(theLine);
    newArray.Add(item);
    newArray.HasDeleteButton = true;

    control.Items.Add(newArray);
    // Returns the new row's index, the same position callers later pass to setLine, selectLine and
    // clearLines.
    Int32 retVal = control.Items.Count - 1;
    GC.KeepAlive(this);
    return retVal;
  }

  /// <summary>
  /// Each std.cp entry is read as a 24-byte record, so the pointer advances 24 bytes per column;
  /// cntItems of zero adds an empty row. The first line of an empty list with more items than
  /// columns sets the column count, each column an equal share of the row (SelListRow reads a
  /// proportional width as a percentage).
  /// </summary>
  unsafe public override Int32 appendColumnarLine(std.cp* lineItems, Int32 cntItems, Int32 reference)
  {
    if (control.Items.Count == 0 && cntItems > control.ColumnCount)
    {
      control.ColumnCount = cntItems;
      // For example, 4 items on an empty one-column list set ColumnCount to 4, and each column
      // width to -100 / 4 = -25.
      for (Int32 i = 0; i < cntItems; i++)
        control.ColumnWidths[i] = -100 / cntItems;
    }
    RowItemArray newArray = new RowItemArray();

    for (Int32 i = 0; i < cntItems; i++)
    {
      RowItem item = new RowItem();

      item.Text = StringConverter.convert(lineItems);
      newArray.Add(item);
      lineItems = (std.cp*)((byte*)lineItems + 24);
    }

    control.Items.Add(newArray);
    Int32 retVal = control.Items.Count - 1;
    GC.KeepAlive(this);
    return retVal;
  }

  public override Int32 getSelectedIndex()
  {
    // Only the first entry in SelectedIndices is returned; -1 means nothing is selected.
    if (control.SelectedIndices.Count > 0)
    {
      Int32 returnVal = control.SelectedIndices[0];
      GC.KeepAlive(this);
      return returnVal;
    }
    GC.KeepAlive(this);
    return -1;
  }

  public override Int32 countLines()
  {
    Int32 returnVal = control.Items.Count;
    GC.KeepAlive(this);
    return returnVal;
  }

  unsafe public override void setLine(Int32 whichLine, std.cp* text)
  {
    // An out-of-range index is ignored without an error.
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      RowItemArray itemRow = control.Items[whichLine];
      // Only a first cell whose runtime type is exactly RowItem is updated, since the GetType
      // comparison excludes subclasses. Invalidate(true) repaints the list and its children, so
      // the new text shows.
      if (itemRow[0].GetType() == typeof(RowItem))
      {
        RowItem itemToDelete = itemRow[0];
        itemToDelete.Text = StringConverter.convert(text);
        control.Invalidate(true);
      }
    }
    GC.KeepAlive(this);
  }

  public override void selectLine(Int32 whichLine, Boolean onlyOne)
  {
    // onlyOne clears the existing selection first, even when whichLine then turns out to be out of
    // range and nothing new is selected.
    if (onlyOne)
    {
      control.ClearSelected();
    }
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      control.SetSelected(whichLine, true);
    }
    GC.KeepAlive(this);
  }

  public override void clearLines(Int32 startLine, Int32 endLine)
  {
    // The pair (0, -1) means clear everything. Otherwise rows endLine down to startLine are
    // removed, both ends included, last first, so the indices still to be removed don't shift; for
    // example, (2, 4) removes rows 4, 3, then 2.
    if ((startLine == 0) && (endLine == -1))
    {
      control.Items.Clear();
    }
    else
    {
      for (Int32 i = endLine; i >= startLine; i--)
      {
        control.Items.RemoveAt(i);
      }
    }
    GC.KeepAlive(this);
  }

  public override Boolean isLineSelected(Int32 whichLine)
  {
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      Boolean retVal = control.GetSelected(whichLine);
      GC.KeepAlive(this);
      return retVal;
    }
    GC.KeepAlive(this);
    return false;
  }

  unsafe public override void setDeleteButtonToolTip(std.cp* toolTip)
  {
    control.DeleteToolTip = StringConverter.convert(toolTip);
    GC.KeepAlive(this);
  }

  unsafe public override Boolean getSelectedCell(Cell* cell)
  {
    // The row index is narrowed to short, and -1 (no selection) gives false; no other field of the
    // cell is written here.
    cell->row = (short) getSelectedIndex();

    return cell->row == -1 ? false : true;
  }

  unsafe public override void setScreenField(std.cp* field)
  {
    // FindString looks a row up by its text. In single-selection mode SelectedIndex is also set,
    // so the old selection is replaced; then the row is marked selected in either mode.
    Int32 index = control.FindString(StringConverter.convert(field));
    if (-1 != index)
    {
      if (control.SelectionMode == SelectionMode.One)
      {
        control.SelectedIndex = index;
      }
      control.SetSelected(index, true);
    }
    GC.KeepAlive(this);
  }

  public override Control getControl()
  {
    return control;
  }
}

/*
 * A list for actively addable items.
 */
partial class NWFAddListItem : NWFViewItem
{
  protected SelListBox control;
    /// <summary>
    /// Started from handleMouseLeave; its Tick handler is attached in the constructor.
    /// </summary>
    private Timer mouseLeaveTimer;

  public override void shutdownControl()
  {
      // The item's own timer is disposed before the base class shuts the control down.
      if (mouseLeaveTimer != null) ((IDisposable)mouseLeaveTimer).Dispose();
    base.shutdownControl();
  }

  public override void addToContainer(ControlContainer container)
  {
    this.container = container;
    container.addControl(this.control);
    GC.KeepAlive(this);
  }

  public override void removeFromContainer()
  {
    this.container.removeControl(this.control);
    this.container = null;
  }

  unsafe public override void getRect(tagRECT* box)
  {
    this.container.getControlRect(this.control, box);
    GC.KeepAlive(this);
  }

  unsafe public override void move(tagRECT* box)
  {
    this.container.moveControl(this.control, box);
    GC.KeepAlive(this);
  }

  public override Int32 measureHeight(Int32 desiredLines)
  {
    // The height comes from the list's preferred height, so desiredLines plays no part for this
    // item.
    Int32 retVal = this.control.GetPreferredHeight();
    GC.KeepAlive(this);
    return retVal;
  }

  public override Int32 measureWidth()
  {
    Int32 retVal = this.control.Width;
    GC.KeepAlive(this);
    return retVal;
  }

  /// <summary>
  /// reference is stored as the row's UserReference, with -1 meaning none; the one-argument
  /// overload below passes -1.
  /// </summary>
  unsafe public virtual Int32 appendLine(std.cp* theLine, Int32 reference)
  {
    RowItemArray newArray = new RowItemArray();
    RowItem item = new RowItem();

    item.Text = StringConverter.convert(theLine);
    newArray.Add(item);

    if (reference == -1)
    {
      newArray.UserReference = -1;
    }
    else
    {
      newArray.UserReference = reference;
    }

    control.Items.Add(newArray);
    Int32 retVal = control.Items.Count - 1;
    GC.KeepAlive(this);
    return retVal;
  }

  unsafe public override Int32 appendLine(std.cp* theLine)
  {
    return appendLine(theLine, -1);
  }

  public override Int32 getSelectedIndex()
  {
    if (control.SelectedIndices.Count > 0)
    {
      Int32 returnVal = control.SelectedIndices[0];
      GC.KeepAlive(this);
      return returnVal;
    }
    GC.KeepAlive(this);
    return -1;
  }

  public override Int32 countLines()
  {
    Int32 returnVal = control.Items.Count;
    GC.KeepAlive(this);
    return returnVal;
  }

  unsafe public override void setLine(Int32 whichLine, std.cp* text)
  {
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      RowItemArray itemRow = control.Items[whichLine];
      if (itemRow[0].GetType() == typeof(RowItem))
      {
        RowItem itemToDelete = itemRow[0];
        itemToDelete.Text = StringConverter.convert(text);
        control.Invalidate(true);
      }
    }
    GC.KeepAlive(this);
  }

  public override void selectLine(Int32 whichLine, Boolean onlyOne)
  {
    if (onlyOne)
    {
      control.ClearSelected();
    }
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      control.SetSelected(whichLine, true);
    }
    GC.KeepAlive(this);
  }

  public override void clearLines(Int32 startLine, Int32 endLine)
  {
    if ((startLine == 0) && (endLine == -1))
    {
      control.Items.Clear();
    }
    else
    {
      for (Int32 i = endLine; i >= startLine; i--)
      {
        control.Items.RemoveAt(i);
      }
    }
    GC.KeepAlive(this);
  }

  public override Boolean isLineSelected(Int32 whichLine)
  {
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      Boolean retVal = control.GetSelected(whichLine);
      GC.KeepAlive(this);
      return retVal;
    }
    GC.KeepAlive(this);
    return false;
  }

  unsafe public override Boolean getSelectedCell(Cell* cell)
  {
    cell->row = (short) getSelectedIndex();

    return cell->row == -1 ? false : true;
  }

  unsafe public override void setScreenField(std.cp* field)
  {
    Int32 index = control.FindString(StringConverter.convert(field));
    if (-1 != index)
    {
      // Unlike the select list, single mode here only sets SelectedIndex, and a multi-selection
      // list only adds the row to its selection.
      if (control.SelectionMode == SelectionMode.One)
      {
        control.SelectedIndex = index;
      }
      else
      {
        control.SetSelected(index, true);
      }
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Passes straight to SelListBox.MinimumRowCount, which the subclass constructors also set.
  /// </summary>
  public void setMinimumLines(Int32 minimumLines)
  {
      control.MinimumRowCount = minimumLines;
      GC.KeepAlive(this);
  }

  unsafe public override void setDeleteButtonToolTip(std.cp* toolTip)
  {
    control.DeleteToolTip = StringConverter.convert(toolTip);
    GC.KeepAlive(this);
  }

  public void handleMouseLeave(Object sender, EventArgs e)
  {
      mouseLeaveTimer.Start();
      GC.KeepAlive(this);
  }

  public override Control getControl()
  {
    return this.control;
  }
}

/*
 * A list for actively addable items.
 */
class NWFModifyListItem : NWFAddListItem
{
  /// <summary>
  /// Rows are selectable, Space activates a row, and without auto-sizing the list keeps at least 5
  /// rows. With autoWHAdjust set, the list scrolls vertically and uses maxVerticalItemsToShow as
  /// both preferred and minimum row count, or 10 when that value is 0.
  /// </summary>
  unsafe public NWFModifyListItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    this.control.Selectable = true;
    this.control.SpaceActivatesRow = true;
    this.control.MinimumRowCount = 5;

    if (sti->autoWHAdjust != 0)
    {
      Int32 preferredWHItems = 10;

      if (sti->maxVerticalItemsToShow != 0)
      {
        preferredWHItems = sti->maxVerticalItemsToShow;
      }
      this.control.HasVerticalScroll = true;
      this.control.PreferredRowCount = preferredWHItems;
      this.control.MinimumRowCount = preferredWHItems;
    }
    GC.KeepAlive(this);
  }

  unsafe public override void initializeControl()
  {
    base.initializeControl();
    // The double-click handler is attached only when bit 2048 of itemTypeFlags is set, and only
    // after the base initialization has run.
    if (0 != (screenTemplateItem->itemTypeFlags & 2048))
    {
      control.RowDoubleClicked += new SelListEventHandler(handleRowDoubleClicked);
    }
    GC.KeepAlive(this);
  }

  unsafe public override Int32 appendLine(std.cp* theLine, Int32 reference)
  {
    RowItemArray newArray = new RowItemArray();
    RowItem item = new RowItem();

    item.Text = StringConverter.convert(theLine);
    newArray.Add(item);

    if (reference == -1)
    {
      newArray.UserReference = -1;
    }
    else
    {
      newArray.UserReference = reference;
    }

    // Rows of this list are always added without a delete button.
    newArray.HasDeleteButton = false;
    control.Items.Add(newArray);
    Int32 retVal = control.Items.Count - 1;

    GC.KeepAlive(this);
    return retVal;
  }

  public void handleRowDoubleClicked(Object sender, SelListEventArgs e)
  {
    // Double-clicks are passed to handleDoubleClick with the same sender and event args.
    handleDoubleClick(sender, e);
  }
}


/* A list whose rows are drawn with graphic backgrounds.
 */
class NWFGraphicCheckListItem : NWFAddListItem
{
  /// <summary>
  /// Rows are drawn with six PNG backgrounds: normal, hover and clicked, each in an unselected and
  /// a selected form. Rows can't be selected, Space still activates a row, no minimum row count is
  /// kept, and RowHeight is fixed at 40.
  /// </summary>
  unsafe public NWFGraphicCheckListItem(NWFView* view,
    ScreenTemplateItem* sti) :
    base(view, sti)
  {
    SelListGraphics graphIt = new SelListGraphics();
    graphIt.NormalBackground = this.imageFetcher.getImageFromPngResource(3061);
    graphIt.HoverBackground = this.imageFetcher.getImageFromPngResource(3062);
    graphIt.ClickedBackground = this.imageFetcher.getImageFromPngResource(3063);
    graphIt.SelectedNormalBackground = this.imageFetcher.getImageFromPngResource(3064);
    graphIt.SelectedHoverBackground = this.imageFetcher.getImageFromPngResource(3065);
    graphIt.SelectedClickedBackground = this.imageFetcher.getImageFromPngResource(3066);
    this.control.ControlGraphics = graphIt;
    this.control.MinimumRowCount = 0;
    this.control.Selectable = false;
    this.control.SpaceActivatesRow = true;

    this.control.RowHeight = 40;
    GC.KeepAlive(this);
  }
}

class NWFListItem : NWFAddListItem
{
  bool showTooltips;

  /*
   * When the list is in an error state, the entire container control gets
   * a red border. The container control entirely contains the select list;
   * we keep track of the container control here so we can turn the border
   * on and off
   */
  ContainerControl containerControl;

  unsafe public NWFListItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    // The list is docked to fill the wrapper, which starts at the list's current size. The view's
    // container positions the wrapper, not the list.
    containerControl = new ContainerControl();
    containerControl.Size = this.control.Size;
    containerControl.Controls.Add(this.control);
    this.control.Dock = DockStyle.Fill;
    // The list keeps its own background, so the container's error colour shows only as a border.
    this.control.BackColor = this.imageFetcher.getBackgroundColorFromResource();

    // Bit 0x800000 of itemTypeFlags turns tooltips off by dropping the ToolTipProvider; otherwise
    // the provider set by the base constructor is kept.
    this.showTooltips = (sti->itemTypeFlags & 0x800000) != 0 ? false : true;
    this.control.ToolTipProvider = showTooltips ? this.control.ToolTipProvider : null;
    this.control.Selectable = true;
    this.control.MinimumRowCount = 5;

    // Same sizing rule as the modify list, but the fallback row count is 5.
    if (sti->autoWHAdjust != 0)
    {
      Int32 preferredWHItems = 5;

      if (sti->maxVerticalItemsToShow != 0)
      {
        preferredWHItems = sti->maxVerticalItemsToShow;
      }
      this.control.HasVerticalScroll = true;
      this.control.PreferredRowCount = preferredWHItems;
      this.control.MinimumRowCount = preferredWHItems;
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// All container calls use the wrapper, so the error border moves and sizes with the list, while
  /// getControl still returns the inner list.
  /// </summary>
  public override void addToContainer(ControlContainer container)
  {
    this.container = container;
    container.addControl(this.containerControl);
    GC.KeepAlive(this);
  }

  public override void removeFromContainer()
  {
    this.container.removeControl(this.containerControl);
    this.container = null;
  }

  unsafe public override void getRect(tagRECT* box)
  {
    this.container.getControlRect(this.containerControl, box);
    GC.KeepAlive(this);
  }

  unsafe public override void move(tagRECT* box)
  {
    this.container.moveControl(this.containerControl, box);
    GC.KeepAlive(this);
  }

  public override Int32 measureHeight(Int32 desiredLines)
  {
    // Adds the wrapper's vertical padding, so the height grows while the error border is on; for
    // example, padding of 3 per side, RowHeight 20 and 5 lines give 6 + 100 + 2 = 108.
    Int32 padding = this.containerControl.Padding.Vertical;
    Int32 controlHeight = this.control.Height;

    if (desiredLines > 0)
    {
      Int32 returnVal = padding + (control.RowHeight * desiredLines) + 2;
      GC.KeepAlive(this);
      return returnVal;
    }
    Int32 defaultRetVal = padding + this.control.Height;

    GC.KeepAlive(this);

    return defaultRetVal;
  }

  public override Int32 measureWidth()
  {
    // The width is the inner list's and doesn't count the wrapper's padding.
    Int32 retVal = this.control.Width;
    GC.KeepAlive(this);
    return retVal;
  }

  /// <summary>
  /// Overrides the base add list's one-argument appendLine, so no UserReference is set and the row
  /// gets no delete button.
  /// </summary>
  unsafe public override Int32 appendLine(std.cp* theLine)
  {
    RowItemArray newArray = new RowItemArray();
    RowItem item = new RowItem();

    item.Text = StringConverter.convert(theLine);
    newArray.Add(item);
    newArray.HasDeleteButton = false;
    control.Items.Add(newArray);
    Int32 retVal = control.Items.Count - 1;
    GC.KeepAlive(this);
    return retVal;
  }

  public override Int32 getSelectedIndex()
  {
    if (control.SelectedIndices.Count > 0)
    {
      Int32 returnVal = control.SelectedIndices[0];
      GC.KeepAlive(this);
      return returnVal;
    }
    GC.KeepAlive(this);
    return -1;
  }

  public override Int32 countLines()
  {
    Int32 returnVal = control.Items.Count;
    GC.KeepAlive(this);
    return returnVal;
  }

  public override void selectLine(Int32 whichLine, Boolean onlyOne)
  {
    if (onlyOne)
    {
      control.ClearSelected();
    }
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      control.SetSelected(whichLine, true);
    }
    GC.KeepAlive(this);
  }

  public override void clearLines(Int32 startLine, Int32 endLine)
  {
    if ((startLine == 0) && (endLine == -1))
    {
      control.Items.Clear();
    }
    else
    {
      for (Int32 i = endLine; i >= startLine; i--)
      {
        control.Items.RemoveAt(i);
      }
    }
    GC.KeepAlive(this);
  }

  public override Boolean isLineSelected(Int32 whichLine)
  {
    if ((whichLine >= 0) && (whichLine < control.Items.Count))
    {
      Boolean retVal = control.GetSelected(whichLine);
      GC.KeepAlive(this);
      return retVal;
    }
    GC.KeepAlive(this);
    return false;
  }

  unsafe public override Boolean getSelectedCell(Cell* cell)
  {
    cell->row = (short) getSelectedIndex();

    return cell->row == -1 ? false : true;
  }

    unsafe public override void setScreenField(std.cp* data)
    {
        // An empty field (cpSize 0) leaves the selection unchanged. A found row is selected and
        // given focus; in single mode both SelectedIndex and SetSelected run.
        if (0 == data->cpSize) { GC.KeepAlive(this); return; }
    Int32 index = control.FindString(StringConverter.convert(data));
    if (-1 != index)
    {
      if (control.SelectionMode == SelectionMode.One)
      {
        control.SelectedIndex = index;
      }
      control.SetSelected(index, true);
      control.SetFocusToRow(index);
    }
    GC.KeepAlive(this);
  }

  unsafe public override void setErrorState()
  {
    // The padding, 3 scaled for high DPI, exposes a strip of the wrapper's background around the
    // docked list, and that strip forms the error border.
    this.containerControl.Padding = new System.Windows.Forms.Padding(Module1.ConvertMeasurementForHighDpi(3));

    // The colour comes from three bytes at offset 276 of the settings block: red from byte 2,
    // green from byte 1 and blue from byte 0.
    byte* errorColor = (byte*)Module1.getSettings() + 276;
    this.containerControl.BackColor = Color.FromArgb(errorColor[2], errorColor[1], errorColor[0]);
    GC.KeepAlive(this);
  }

  public override void clearErrorState()
  {
    // Removing the padding lets the list cover the wrapper again; the wrapper's BackColor is left
    // as it was, hidden behind the list.
    this.containerControl.Padding = Padding.Empty;
    GC.KeepAlive(this);
  }

  public override Control getControl()
  {
    return control;
  }
}

partial class NWFSelectListItem
{
  /// <summary>
  /// A chosen row and a deleted row (its button or the Delete key) are reported to the engine.
  /// </summary>
  unsafe public NWFSelectListItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    control = new SelListBox();
    control.ToolTipProvider = Module1.getView(view).getForm().getToolTipProvider();
    // The handlers look up the view and getItemID() when the event fires, and pass on the clicked
    // or deleted row's index.
    control.RowClicked += (sender, e) => Module1.getView(this.view).rowChosen(getItemID(), e.RowIndex);
    control.DeleteItem += (sender, e) => Module1.getView(this.view).rowDeleted(getItemID(), e.RowIndex);
  }
}

partial class NWFAddListItem
{
  /// <summary>
  /// As the select list; a while after the pointer leaves the list, the timer's tick stops it and
  /// repaints the list, so no row stays drawn in its hover state.
  /// </summary>
  unsafe public NWFAddListItem(NWFView* view, ScreenTemplateItem* sti) :
    base(view, sti)
  {
    control = new SelListBox();
    control.ToolTipProvider = Module1.getView(view).getForm().getToolTipProvider();
    control.RowClicked += (sender, e) => Module1.getView(this.view).rowChosen(getItemID(), e.RowIndex);
    control.DeleteItem += (sender, e) => Module1.getView(this.view).rowDeleted(getItemID(), e.RowIndex);
    mouseLeaveTimer = new Timer();
    // The delay equals the system mouse-hover time.
    mouseLeaveTimer.Interval = SystemInformation.MouseHoverTime;
    mouseLeaveTimer.Tick += (sender, e) => { mouseLeaveTimer.Stop(); control.Invalidate(true); };
    control.MouseLeave += handleMouseLeave;
  }
}

/*
 * Shows a list of multi-column rows as a Windows Forms ListControl by stacking one SelListRow
 * child control per row inside a scrolling panel. Thin SimpleLine separators sit between rows,
 * with an optional header panel on top and filler lines to reach a minimum row count. Column
 * layout lives in parallel arrays sized by ColumnCount, and InternalAddRow copies it into each
 * row's items when it places the row at the running y position m_lastY. Mouse events come in from
 * the rows through the Handle* methods, which update the selection and raise this control's own
 * events. Keyboard input in OnKeyDown and OnKeyPress acts on FocusIndex, which tracks the keyboard
 * row separately from the selected one. Header, ColumnCount and the column arrays have to be set
 * before rows are added, because rows already added keep the values copied into them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CoreCsharpControls
{
    /// <summary>
    /// Row controls are placed by absolute position, not by a layout engine. Every row, separator
    /// and filler line gets its Location from arithmetic on RowHeight and SeparatorLineSize, and
    /// later only widths are changed, by OnResize.
    /// </summary>
    public class SelListBox : ListControl
    {
        /// <summary>
        /// Starts true, so listPanel scrolls by default. It also decides whether the scroll bar
        /// width is taken off the width of rows and lines.
        /// </summary>
        private bool hasVerticalScrollbar = true;
        /// <summary>
        /// OnKeyDown sets this when it has acted on a key. The KeyPress for the same keystroke
        /// reads it and swallows the character, such as the space, so no letter search starts.
        /// </summary>
        private bool keyPressHandled;

        private SelListGraphics m_controlGraphics;

        /// <summary>
        /// Unscaled row height; RowHeight multiplies it by m_yDpiMultiplier each time it is read.
        /// </summary>
        private int m_rowHeight = 40;
        private int m_columnCount = 1;
        /// <summary>
        /// The five column arrays are parallel, one slot per column, and always have ColumnCount
        /// entries, because the ColumnCount setter reallocates all of them together.
        /// </summary>
        private int[] m_columnOffsets = new int[1];
        private RowItem.Alignments[] m_columnAlignments = new RowItem.Alignments[1];
        /// <summary>
        /// A width below zero makes the column proportional: -2 gives WidthProportion 2. Zero makes
        /// the column span to the next column's start or to the right edge. A positive value is a
        /// fixed pixel width.
        /// </summary>
        private int[] m_columnWidths = new int[1];
        private Font[] m_columnFonts = new Font[1];
        /// <summary>
        /// Color.Empty entries, the default after ColumnCount grows, make new rows draw their text
        /// in black.
        /// </summary>
        private Color[] m_columnColors = new Color[1];
        private Color m_seperatorLineColor;
        private int m_separatorLineSize;

        /// <summary>
        /// Cell definitions for the header row; null means AddHeaderControls builds no header row.
        /// </summary>
        private RowItemArray header = null;
        private Color m_headerBackColor = Color.White;
        private bool m_hasHeaderLine = false;
        private Color m_headerLineColor = Color.Black;
        /// <summary>
        /// Kept so OnResize can stretch the header line; AddHeaderControls replaces it each time a
        /// line is drawn.
        /// </summary>
        private SimpleLine m_headerLineControl;
        /// <summary>
        /// Height of the header row plus its line. AddHeaderControls copies it into m_lastY, so the
        /// first row starts at this y.
        /// </summary>
        private int m_headerHeight;
        private Panel m_headerPanel;

        /// <summary>
        /// Docked scroll container that owns every row, separator, filler line and the header
        /// panel; Clear disposes all of its children.
        /// </summary>
        private Panel listPanel;
        private SelListObjectCollection items;
        private List<SelListRow> rows;
        /// <summary>
        /// Holds only the lines between real rows. blankSeparators holds the filler lines drawn
        /// below the rows to reach MinimumRowCount, so the two sets are removed and rebuilt at
        /// different times.
        /// </summary>
        private List<SimpleLine> separators;
        private List<Control> blankSeparators;
        /// <summary>
        /// Top y of the next row to be added. InternalAddRow advances it, and Clear and
        /// AddHeaderControls reset it.
        /// </summary>
        private int m_lastY;
        private bool m_selectable;
        /// <summary>
        /// m_selectedIndex is the last row selected, -1 for none. m_focusIndex is the row keyboard
        /// keys act on, -1 for none. The two move independently.
        /// </summary>
        private int m_selectedIndex;
        private int m_focusIndex;
        private bool m_spaceActivatesRow;

        /// <summary>
        /// 0 means no filler lines are drawn.
        /// </summary>
        private int m_minRowCount;
        /// <summary>
        /// -1 means GetPreferredHeight sizes to the rows instead of to a fixed count.
        /// </summary>
        private int m_preferredRowCount;

        private bool m_upArrowKeyTabsOut;
        private bool m_downArrowKeyTabsOut;

        /// <summary>
        /// Vertical DPI divided by 96, measured once in Initialize. At 120 DPI it is 1.25, so the
        /// default 40-pixel row becomes 50.
        /// </summary>
        private float m_yDpiMultiplier;


        /// <summary>
        /// Row-level events carry the row index and its UserReference in SelListEventArgs;
        /// SelectedIndexChanged carries plain EventArgs.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        public event SelListEventHandler RowMouseHover;
        public event SelListEventHandler HoverIndexChanged;
        public event SelListEventHandler RowClicked;
        public event SelListEventHandler RowRightClicked;
        public event SelListEventHandler RowDoubleClicked;
        public event SelListEventHandler DeleteItem;

        /// <summary>
        /// Loads the built-in background and delete-button images from the assembly resources into
        /// a new graphics set.
        /// </summary>
        public SelListBox()
        {
            SelListGraphics graphics = new SelListGraphics();
            graphics.NormalBackground = global::CoreCsharpControls.Properties.Resources.sel_list_normal_background;
            graphics.HoverBackground = global::CoreCsharpControls.Properties.Resources.sel_list_hover_background;
            graphics.ClickedBackground = global::CoreCsharpControls.Properties.Resources.sel_list_clicked_background;
            graphics.SelectedNormalBackground = global::CoreCsharpControls.Properties.Resources.sel_list_selected_normal_background;
            graphics.SelectedHoverBackground = global::CoreCsharpControls.Properties.Resources.sel_list_selected_hover_background;
            graphics.SelectedClickedBackground = global::CoreCsharpControls.Properties.Resources.sel_list_selected_clicked_background;
            graphics.DelButtonNormal = global::CoreCsharpControls.Properties.Resources.sel_list_del_normal;
            graphics.DelButtonHover = global::CoreCsharpControls.Properties.Resources.sel_list_del_hover;
            graphics.DelButtonClicked = global::CoreCsharpControls.Properties.Resources.sel_list_del_clicked;
            graphics.DelButtonSelectedNormal = global::CoreCsharpControls.Properties.Resources.sel_list_del_selected_normal;
            graphics.DelButtonSelectedHover = global::CoreCsharpControls.Properties.Resources.sel_list_del_selected_hover;
            graphics.DelButtonSelectedClicked = global::CoreCsharpControls.Properties.Resources.sel_list_del_selected_clicked;

            Initialize(graphics);
        }
        /// <summary>
        /// Lets a caller supply its own images. Leaving DelButtonNormal null turns off every row's
        /// delete button, since InternalAddRow requires that image.
        /// </summary>
        public SelListBox(SelListGraphics listBoxGraphics)
        {
            Initialize(listBoxGraphics);
        }
        private void Initialize(SelListGraphics listBoxGraphics)
        {
            this.DoubleBuffered = true;
            this.Selectable = true;
            this.SelectionMode = SelectionMode.One;
            m_controlGraphics = listBoxGraphics;
            items = new SelListObjectCollection(this);
            rows = new List<SelListRow>();
            separators = new List<SimpleLine>();
            blankSeparators = new List<Control>();
            header = null;

            // These setters only store values; no header exists yet, so nothing is rebuilt.
            HeaderBackColor = Color.White;
            HeaderLineColor = Color.Black;
            HasHeaderLine = false;

            listPanel = new Panel();
            listPanel.SuspendLayout();
            listPanel.Dock = DockStyle.Fill;
            listPanel.BackColor = Color.Transparent;
            // With AutoScroll the panel shows a vertical scroll bar once rows reach past its
            // height.
            listPanel.AutoScroll = hasVerticalScrollbar;
            listPanel.TabStop = false;
            listPanel.ResumeLayout();
            m_minRowCount = 0;
            m_preferredRowCount = -1;

            m_selectedIndex = -1;
            m_focusIndex = -1;
            SeparatorLineSize = 1;

            m_upArrowKeyTabsOut = false;
            m_downArrowKeyTabsOut = false;

            // Each row copies this text for its delete button tooltip when it is added, so later
            // changes reach only new rows.
            DeleteToolTip = "Remove from list";

            this.TabStop = true;
            // listPanel is the only direct child of this control; rows, lines and the header panel
            // all go inside it.
            this.Controls.Add(listPanel);
            float dpiX, dpiY;
            // CreateGraphics gives a drawing surface for this control so the display DPI can be
            // read; finally disposes it even if reading fails.
            Graphics graphics = this.CreateGraphics();
            try
            {
                dpiX = graphics.DpiX;
                dpiY = graphics.DpiY;
            }
            finally
            {
                graphics.Dispose();
            }
            // 96 is the baseline DPI at which RowHeight equals the stored value.
            m_yDpiMultiplier = dpiY / 96.0f;
        }
        /// <summary>
        /// Clears each row's entry in the ToolTip supplied from outside before the rows are
        /// disposed. This control neither creates nor disposes that ToolTip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (ToolTipProvider != null)
            {
                foreach (SelListRow row in rows)
                {
                    ToolTipProvider.SetToolTip(row, null);
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// ListControl declares RefreshItem and SetItemsCore abstract. Rows here are built by
        /// InternalAddRow, so both bodies are empty and base data binding creates no rows.
        /// </summary>
        protected override void RefreshItem(int index)
        {
        }

        protected override void SetItemsCore(System.Collections.IList items)
        {
        }

        /// <summary>
        /// Builds one SelListRow for newRow, fills each cell's defaults from the column arrays,
        /// then places a separator and the row at m_lastY. It returns the new row's index. newRow
        /// must hold at least ColumnCount items, and its cell settings are overwritten in place.
        /// </summary>
        public int InternalAddRow(RowItemArray newRow)
        {
            int locY = m_lastY;

            SelListRow row = new SelListRow(rows.Count, newRow.UserReference, m_controlGraphics);
            int cumWidth = row.Width;
            row.ToolTipProvider = ToolTipProvider;
            // Only positive column widths are added to FixedColumnsWidth below.
            row.FixedColumnsWidth = 0;
            for (int i = 0; i < ColumnCount; i++)
            {
                // Offset and font are copied only when the cell asks for the default. Alignment is
                // always taken from the column, replacing any value set on the cell.
                if (newRow[i].UseDefaultOffset)
                {
                    newRow[i].Offset = ColumnOffsets[i];
                }
                newRow[i].Alignment = ColumnAlignments[i];
                if (newRow[i].UseDefaultFont)
                {
                    newRow[i].Font = ColumnFonts[i];
                }


                // With no column color the cell gets black text, otherwise the column color; in
                // both cases selected text is white. Cells that set their own color keep it.
                if (ColumnColors[i].IsEmpty)
                {
                    if (newRow[i].UseDefaultColor)
                    {
                        newRow[i].NormalColor = Color.Black;
                        newRow[i].SelectedColor = Color.White;
                    }
                }
                else
                {
                    if (newRow[i].UseDefaultColor)
                    {
                        newRow[i].NormalColor = ColumnColors[i];
                        newRow[i].SelectedColor = Color.White;
                    }
                }

                // Example: width 400, two left-aligned columns at offsets 0 and 150, both with
                // width 0. Column 0 gets 150 - 0 = 150, and the last column gets 400 - 150 = 250.
                if (ColumnWidths[i] < 0)
                {
                    newRow[i].Width = 0;
                    newRow[i].WidthProportion = -ColumnWidths[i];
                }
                else if (ColumnWidths[i] == 0)
                {
                    if (i == ColumnCount - 1)
                    {
                        // The last zero-width column runs to the control's right edge, measured
                        // with the full Width rather than the scroll-bar-reduced inner width.
                        newRow[i].Width = this.Width - CalculateAbsolutePosition(ColumnOffsets[i], ColumnAlignments[i]);
                    }
                    else
                    {
                        newRow[i].Width = CalculateAbsolutePosition(ColumnOffsets[i + 1], ColumnAlignments[i + 1]) - CalculateAbsolutePosition(ColumnOffsets[i], ColumnAlignments[i]);
                    }
                    newRow[i].WidthProportion = 0;
                }
                else
                {
                    newRow[i].Width = ColumnWidths[i];
                    newRow[i].WidthProportion = 0;
                    row.FixedColumnsWidth += newRow[i].Width;
                }
            }
            // Rows and separators span the control less the scroll bar when scrolling is on;
            // OnResize adjusts this later when it finds no overflow.
            int innerWidth = this.Width;
            if (HasVerticalScroll)
            {
                innerWidth -= SystemInformation.VerticalScrollBarWidth;
            }
            // A separator goes above every row except the first. With RowHeight 40,
            // SeparatorLineSize 1 and no header, rows start at y 0, 41 and 82, with lines at 40
            // and 81.
            if (rows.Count > 0)
            {
                SimpleLine line = new SimpleLine();
                line.LineColor = SeparatorLineColor;
                line.LineThickness = SeparatorLineSize;
                line.Location = new Point(0, locY);
                locY += SeparatorLineSize;
                line.Size = new Size(innerWidth, SeparatorLineSize);
                line.TabStop = false;
                listPanel.Controls.Add(line);
                separators.Add(line);
            }

            row.RowItems = newRow;

            // The first cell's text goes into the row's Text only when that cell's type is exactly
            // RowItem, not a subclass.
            string rowText = "";

            if (typeof(RowItem) == newRow[0].GetType())
            {
                rowText = ":" + newRow[0].Text;
            }
            // A UserReference of -1 names the row by its index, so the fourth row with first cell
            // Apple becomes Row3:Apple. Any other reference is used in its place, as in
            // Row17:Apple.
            if ((int)newRow.UserReference == -1)
            {
                row.Text = "Row" + rows.Count + rowText;
            }
            else
            {
                row.Text = "Row" + newRow.UserReference + rowText;
            }
            row.Location = new Point(0, locY);
            locY += RowHeight;
            row.Size = new Size(innerWidth, RowHeight);
            row.Selectable = Selectable;
            row.TabStop = false;
            // A delete button needs both the row's request and a delete image in the graphics set.
            row.HasDeleteButton = newRow.HasDeleteButton && m_controlGraphics.DelButtonNormal != null;
            // Each row's events are routed to the Handle* methods below, which turn them into this
            // control's events.
            row.RowDeleted += HandleRowDelete;
            row.RowClicked += HandleRowClicked;
            row.RowRightClicked += HandleRowRightClicked;
            row.RowDoubleClicked += HandleRowDoubleClicked;
            row.RowMouseHover += HandleRowMouseHover;
            row.RowMouseLeave += HandleRowMouseLeave;
            row.MouseMove += HandleMouseMove;
            row.State = newRow.InitialState;
            row.DeleteButtonToolTip = DeleteToolTip;
            listPanel.Controls.Add(row);
            rows.Add(row);
            m_lastY = locY;

            // Re-laying the filler lines keeps them below the new last row; with MinimumRowCount 0
            // this does nothing.
            AddMinimumRows();

            // If the list has keyboard focus but no focus row, for example because focus arrived
            // while it was empty, the first added row takes the focus highlight.
            if (Focused && FocusIndex == -1)
            {
                FocusIndex = 0;
                rows[FocusIndex].HasFocus = true;
                rows[FocusIndex].Invalidate();
            }
            return rows.Count - 1;	// return the current row index
        }
        /// <summary>
        /// Turns a column offset into an x position from the left edge. Left-aligned offsets are
        /// used as they are; right-aligned ones count back from the right edge, so offset 50 in a
        /// 300-pixel control gives x 250. Any other alignment value throws.
        /// </summary>
        private int CalculateAbsolutePosition(int offset, RowItem.Alignments alignment)
        {
            switch (alignment)
            {
                case RowItem.Alignments.leftAlign:
                    return offset;
                case RowItem.Alignments.rightAlign:
                    return this.Width - offset;
                default:
                    throw new ArgumentOutOfRangeException("alignment");
            }
        }
        /// <summary>
        /// Adds each row in order through InternalAddRow, so each gets the next index and y
        /// position; the new indices are not returned.
        /// </summary>
        public void InternalAddRowRange(RowItemArray[] newRows)
        {
            int locY = m_lastY;
            for (int i = 0; i < newRows.Length; i++)
            {
                InternalAddRow(newRows[i]);
            }
        }
        /// <summary>
        /// Removes and disposes every control in the list panel, including the header panel and
        /// filler lines, and then rebuilds the header when one is set. The blankSeparators list
        /// itself is left as it is and is rebuilt by AddMinimumRows.
        /// </summary>
        public void Clear()
        {
            // The children are copied out first so they can still be disposed after Controls.Clear
            // empties the collection.
            Control[] removed = new Control[this.listPanel.Controls.Count];
            this.listPanel.Controls.CopyTo(removed, 0);
            this.listPanel.Controls.Clear();
            foreach (Control ctrl in removed)
                ctrl.Dispose();
            rows.Clear();
            separators.Clear();
            // Selection and focus go back to -1 without raising SelectedIndexChanged.
            m_selectedIndex = -1;
            m_focusIndex = -1;
            m_lastY = 0;
            // AddHeaderControls rebuilds the disposed header panel and sets m_lastY back to the
            // header height.
            if (Header != null)
            {
                AddHeaderControls();
            }
            AddMinimumRows();
        }
        /// <summary>
        /// Goes through the SelectedIndex setter, so the selected row is unmarked; no event is
        /// raised.
        /// </summary>
        public void ClearSelected()
        {
            SelectedIndex = -1;
        }
        /// <summary>
        /// Sets one row's selected flag without raising SelectedIndexChanged. In One mode any
        /// current selection is cleared first, so SetSelected(2, false) clears row 5 if row 5 was
        /// selected. In MultiExtended mode only the given row changes and SelectedIndex stays as it
        /// was. Other modes do nothing after the range check.
        /// </summary>
        public void SetSelected(int index, bool value)
        {
            if (index < 0 || index >= rows.Count) 
            {
                throw new ArgumentOutOfRangeException();
            }
            if (SelectionMode == SelectionMode.One)
            {
                if (SelectedIndex != -1) 
                {
                    SelListRow selectedRow = rows[SelectedIndex];
                    selectedRow.Selected = false;
                    SelectedIndex = -1;
                }
                if (value)
                {
                    SelListRow setRow = rows[index];
                    setRow.Selected = true;
                    SelectedIndex = index;
                }
            }
            else if (SelectionMode == SelectionMode.MultiExtended)
            {
                SelListRow setRow = rows[index];
                setRow.Selected = value;
            }
        }
        /// <summary>
        /// Reads the row's own flag, so it reports MultiExtended selections that SelectedIndex does
        /// not. An index outside rows throws from the list indexer.
        /// </summary>
        public bool GetSelected(int index)
        {
            SelListRow row = rows[index];
            return row.Selected;
        }

        /// <summary>
        /// A change switches the panel's scrolling at once. Rows already added only take the new
        /// width on the next OnResize, which ForceResizeEvent can trigger.
        /// </summary>
        public bool HasVerticalScroll
        {
            set
            {
                if (hasVerticalScrollbar != value)
                {
                    hasVerticalScrollbar = value;
                    listPanel.VerticalScroll.Enabled = value;
                    listPanel.AutoScroll = value;
                }
            }
            get
            {
                return hasVerticalScrollbar;
            }
        }
        /// <summary>
        /// SetSelected and SetSelectionToRow act only on One and MultiExtended; Initialize sets
        /// One.
        /// </summary>
        public virtual SelectionMode SelectionMode { get; set; } 
        /// <summary>
        /// Built from m_selectedIndex alone, so it holds at most one index: the last row selected.
        /// </summary>
        public List<int> SelectedIndices 
        { 
            get 
            {
                List<int> indices = new List<int>();
                if (m_selectedIndex != -1) indices.Add(m_selectedIndex);
                return indices;
            } 
        }
        /// <summary>
        /// Works on each item's first cell. The getter returns that cell's string for the selected
        /// item. The setter selects the first item whose first cell matches exactly and ignores
        /// strings that match none.
        /// </summary>
        public string SelectedItem 
        { 
            get 
            {
                if (SelectedIndex == -1) return null;
                RowItemArray rowItems = items[SelectedIndex];
                return rowItems[0].ToString();
            }
            set 
            {
                int index = FindString(value);
                if (index != -1) SetSelected(index, true);
            } 
        }

        /// <summary>
        /// Reallocates all five column arrays together, keeping the entries that fit. Growing from
        /// 2 to 3 keeps columns 0 and 1, and column 2 gets offset 0, width 0, a null font,
        /// Color.Empty and the enum's zero alignment. Shrinking drops the trailing entries. Array
        /// references taken before the change are no longer the ones the control reads.
        /// </summary>
        public int ColumnCount
        {
            set
            {
                if (m_columnCount != value)
                {
                    m_columnCount = value;
                    int[] oldOffsets = m_columnOffsets;
                    m_columnOffsets = new int[m_columnCount];
                    Array.Copy(oldOffsets, m_columnOffsets, (oldOffsets.Length > m_columnOffsets.Length) ? m_columnOffsets.Length : oldOffsets.Length);
                    RowItem.Alignments[] oldAlignment = m_columnAlignments;
                    m_columnAlignments = new RowItem.Alignments[m_columnCount];
                    Array.Copy(oldAlignment, m_columnAlignments, (oldAlignment.Length > m_columnAlignments.Length) ? m_columnAlignments.Length : oldAlignment.Length);
                    int[] oldWidths = m_columnWidths;
                    m_columnWidths = new int[m_columnCount];
                    Array.Copy(oldWidths, m_columnWidths, (oldWidths.Length > m_columnWidths.Length) ? m_columnWidths.Length : oldWidths.Length);
                    Font[] oldFonts = m_columnFonts;
                    m_columnFonts = new Font[m_columnCount];
                    Array.Copy(oldFonts, m_columnFonts, (oldFonts.Length > m_columnFonts.Length) ? m_columnFonts.Length : oldFonts.Length);
                    Color[] oldColors = m_columnColors;
                    m_columnColors = new Color[m_columnCount];
                    Array.Copy(oldColors, m_columnColors, (oldColors.Length > m_columnColors.Length) ? m_columnColors.Length : oldColors.Length);
                }
            }
            get
            {
                return m_columnCount;
            }
        }
        /// <summary>
        /// The column arrays are returned by reference so callers fill them in place. They are read
        /// only when rows are added, so later edits affect only new rows.
        /// </summary>
        public int[] ColumnOffsets
        {
            get
            {
                return m_columnOffsets;
            }
        }
        public RowItem.Alignments[] ColumnAlignments
        {
            get
            {
                return m_columnAlignments;
            }
        }
        public int[] ColumnWidths
        {
            get
            {
                return m_columnWidths;
            }
        }
        public Font[] ColumnFonts
        {
            get
            {
                return m_columnFonts;
            }
        }
        public Color[] ColumnColors
        {
            get
            {
                return m_columnColors;
            }
        }
        /// <summary>
        /// Rows keep the graphics object they were built with; a replacement set affects rows added
        /// afterwards and the delete-image check in InternalAddRow.
        /// </summary>
        public SelListGraphics ControlGraphics
        {
            set
            {
                m_controlGraphics = value;
            }
            get
            {
                return m_controlGraphics;
            }
        }
        public SelListObjectCollection Items
        {
            get
            {
                return items;
            }
        }
        /// <summary>
        /// Pushes the new value to every existing row.
        /// </summary>
        public bool Selectable
        {
            set
            {
                if (m_selectable != value)
                {
                    m_selectable = value;
                    // rows is null when Initialize first sets Selectable, because that call runs
                    // before the list is created. m_selectable starts false, so the assignment
                    // does reach this branch.
                    if (rows != null) 
                    {
                        foreach (SelListRow row in rows)
                        {
                            row.Selectable = value;
                        }
                    }
                }
            }
            get
            {
                return m_selectable;
            }
        }
        /// <summary>
        /// When true, Space also pushes the focused row and raises RowClicked, after any selection
        /// change Space makes.
        /// </summary>
        public bool SpaceActivatesRow
        {
            get
            {
                return m_spaceActivatesRow;
            }
            set
            {
                m_spaceActivatesRow = value;
            }
        }
        /// <summary>
        /// Moves the selection mark without raising SelectedIndexChanged. -1 unmarks the current
        /// row; a new index unmarks the old row and marks the new one; the same index marks it
        /// again. Indices outside rows throw from the list indexer, and nothing else is checked.
        /// </summary>
        public override int SelectedIndex
        {
            set
            {
                if (value == -1)
                {
                    if (m_selectedIndex != -1)
                    {
                        SelListRow selectedRow = rows[m_selectedIndex];
                        selectedRow.Selected = false;
                    }
                }
                else if (m_selectedIndex != value)
                {
                    if (m_selectedIndex != -1)
                    {
                        SelListRow unselectRow = rows[m_selectedIndex];
                        unselectRow.Selected = false;
                    }
                    SelListRow newSelectedRow = rows[value];
                    newSelectedRow.Selected = true;
                }
                else
                {
                    SelListRow rows2select = rows[value];
                    rows2select.Selected = true;
                }
                m_selectedIndex = value;
            }
            get
            {
                return m_selectedIndex;
            }
        }
        /// <summary>
        /// A plain setter that leaves row visuals untouched; SetFocusToRow updates both the old and
        /// the new row.
        /// </summary>
        public int FocusIndex
        {
            get
            {
                return m_focusIndex;
            }
            set
            {
                m_focusIndex = value;
            }
        }
        /// <summary>
        /// The getter returns the DPI-scaled height truncated to int: 40 at 1.25 gives 50, and 30
        /// at 1.25 gives 37. The setter stores the unscaled value, so the value read back can
        /// differ from the value set.
        /// </summary>
        public int RowHeight
        {
            get
            {
                return (int)(m_rowHeight * m_yDpiMultiplier);
            }
            set
            {
                m_rowHeight = value;
            }
        }
        public Color SeparatorLineColor
        {
            set
            {
                m_seperatorLineColor = value;
            }
            get
            {
                return m_seperatorLineColor;
            }
        }
        /// <summary>
        /// Used both as the separator thickness and as the vertical gap added between rows.
        /// </summary>
        public int SeparatorLineSize
        {
            get
            {
                return m_separatorLineSize;
            }
            set
            {
                m_separatorLineSize = value;
            }
        }
        /// <summary>
        /// Removes and disposes the current filler lines even when the new value is 0, then
        /// AddMinimumRows redraws them for the new count.
        /// </summary>
        public int MinimumRowCount
        {
            get
            {
                return m_minRowCount;
            }
            set
            {
                if (m_minRowCount != value)
                {
                    m_minRowCount = value;
                    // remove current blanks
                    foreach (Control ctrl in blankSeparators)
                    {
                        listPanel.Controls.Remove(ctrl);
                        ctrl.Dispose();
                    }
                    blankSeparators.Clear();

                    AddMinimumRows();
                }
            }
        }
        /// <summary>
        /// Only GetPreferredHeight reads this; setting it does not resize the control.
        /// </summary>
        public int PreferredRowCount
        {
            get
            {
                return m_preferredRowCount;
            }
            set
            {
                if (m_preferredRowCount != value)
                {
                    m_preferredRowCount = value;
                }
            }
        }
        /// <summary>
        /// Can only be set while the list has no rows. Each set rebuilds the header panel and the
        /// filler lines. HeaderBackColor and HasHeaderLine are read during that rebuild, so set
        /// them first.
        /// </summary>
        public RowItemArray Header
        {
            get
            {
                return header;
            }
            set
            {
                if (rows.Count > 0)
                {
                    throw new ArgumentException("can only add a header before adding rows");
                }
                header = value;
                AddHeaderControls();
                AddMinimumRows();
            }
        }
        /// <summary>
        /// Zero until AddHeaderControls runs.
        /// </summary>
        public int HeaderHeight
        {
            get
            {
                return m_headerHeight;
            }
        }
        /// <summary>
        /// Stored only; it takes effect on the next AddHeaderControls.
        /// </summary>
        public Color HeaderBackColor
        {
            set
            {
                m_headerBackColor = value;
            }
            get
            {
                return m_headerBackColor;
            }
        }

        public bool HasHeaderLine
        {
            set
            {
                m_hasHeaderLine = value;
            }
            get
            {
                return m_hasHeaderLine;
            }
        }
        public Color HeaderLineColor
        {
            set
            {
                m_headerLineColor = value;
            }
            get
            {
                return m_headerLineColor;
            }
        }
        /// <summary>
        /// Each row gets it when added, and Dispose uses it to clear the rows' tooltips; this
        /// control does not dispose it.
        /// </summary>
        public ToolTip ToolTipProvider { get; set; } 
        public string DeleteToolTip { get; set; }

        /// <summary>
        /// When true, Up on the first row sends Shift+Tab so focus moves to the previous control.
        /// DownArrowKeyTabsOut does the same with Tab on the last row.
        /// </summary>
        public bool UpArrowKeyTabsOut
        {
            get
            {
                return m_upArrowKeyTabsOut;
            }
            set
            {
                m_upArrowKeyTabsOut = value;
            }
        }
        public bool DownArrowKeyTabsOut
        {
            get
            {
                return m_downArrowKeyTabsOut;
            }
            set
            {
                m_downArrowKeyTabsOut = value;
            }
        }
        /// <summary>
        /// Draws only separator lines, no row controls, below the real rows until MinimumRowCount
        /// slots are shown, so a short list still looks ruled. When MinimumRowCount is 0 nothing
        /// happens, not even removal of old lines.
        /// </summary>
        private void AddMinimumRows()
        {
            if (MinimumRowCount > 0)
            {
                foreach (Control ctrl in blankSeparators)
                {
                    listPanel.Controls.Remove(ctrl);
                    ctrl.Dispose();
                }
                blankSeparators.Clear();
                int innerWidth = this.Width;
                // A zero width, as before the control is sized, falls back to 100 so the lines are
                // visible; OnResize stretches them later.
                if (innerWidth == 0) innerWidth = 100;

                if (HasVerticalScroll)
                {
                    innerWidth -= SystemInformation.VerticalScrollBarWidth;
                }
                int locY = 0;
                if (Header != null)
                {
                    locY += HeaderHeight;
                }
                // Three rows with RowHeight 40 give 3 * 39 + 2 * 2 = 121, so the first filler line
                // goes at y 122 after the + 1 below.
                if (rows.Count != 0)
                {
                    locY += (rows.Count * (RowHeight - 1)) + ((rows.Count - 1) * 2);
                }
                // The loop starts at the first slot without a real row, and slot 0 gets no line,
                // matching the rule that no line goes above the first row. With one row and
                // MinimumRowCount 3, lines go in at y 40 and 81.
                for (int rowIter = rows.Count; rowIter < MinimumRowCount; rowIter++)
                {
                    if (rowIter > 0)
                    {
                        SimpleLine line = new SimpleLine();
                        line.Text = "Separator" + rowIter;
                        line.LineColor = SeparatorLineColor;
                        line.LineThickness = SeparatorLineSize;
                        line.Location = new Point(0, locY + 1);
                        locY += SeparatorLineSize;
                        line.Size = new Size(innerWidth, SeparatorLineSize);
                        line.TabStop = false;
                        listPanel.Controls.Add(line);
                        blankSeparators.Add(line);
                    }
                    locY += RowHeight;
                }
            }
        }
        /// <summary>
        /// Builds a new header panel from Header on every call, in place of the one before, and sets
        /// HeaderHeight. Header must hold no more items than ColumnCount; a null Header shows no
        /// header row. Whether a header line is added depends on HasHeaderLine at the time of the
        /// call.
        /// </summary>
        public void AddHeaderControls()
        {
            // The previous panel is disposed first so repeated calls never leave two header panels
            // in listPanel.
            if (m_headerPanel != null)
            {
                listPanel.Controls.Remove(m_headerPanel);
                m_headerPanel.Dispose();
            }
            m_headerPanel = new Panel();
            m_headerHeight = 0;
            if (header != null && header.Count > ColumnCount)
            {
                throw new ArgumentOutOfRangeException();
            }
            if (header != null && header.Count > 0)
            {
                SelListRow row = new SelListRow(header.Count, null, null);
                // Height follows the first header cell's font, which must be set. A 15-pixel font
                // gives a 17-pixel row; a line, if any, then sits at y 17 and brings HeaderHeight
                // to 19.
                m_headerHeight = header[0].Font.Height;
                m_headerHeight += 2;
                row.RowItems = header;
                row.Location = new Point(0, 0);
                row.Size = new Size(this.Width, m_headerHeight);
                row.Selectable = false;
                row.IsStatic = true;
                row.TabStop = false;
                row.HasDeleteButton = false;
                row.BackColor = HeaderBackColor;
                row.FixedColumnsWidth = 0;
                // Only positive widths are fixed; proportional (negative) and spanning (zero)
                // columns add nothing.
                for (int i = 0; i < ColumnCount; i++)
                {
                    if (ColumnWidths[i] > 0)
                    {
                        row.FixedColumnsWidth += ColumnWidths[i];
                    }
                }

                m_headerPanel.Controls.Add(row);
            }

            if (HasHeaderLine)
            {
                SimpleLine line = new SimpleLine();
                line.LineColor = HeaderLineColor;
                line.LineThickness = 1;
                line.Location = new Point(0, m_headerHeight);
                line.Size = new Size(this.Width, 1);
                line.TabStop = false;
                line.Name = "HeaderLine";

                m_headerPanel.Controls.Add(line);
                m_headerLineControl = line;
                m_headerHeight += 2;
            }

            m_headerPanel.BackColor = HeaderBackColor;
            m_headerPanel.SetBounds(0, 0, this.Width, m_headerHeight);
            listPanel.Controls.Add(m_headerPanel);
            // Rows added after this start just below the header.
            m_lastY = HeaderHeight;
        }
        /// <summary>
        /// Height needed to show rowCount rows without scrolling. rowCount is rows.Count, raised to
        /// MinimumRowCount when that is larger, or replaced by PreferredRowCount when it is not -1.
        /// Example: RowHeight 40, three rows and a 19-pixel header give 3 * 39 + 2 * 2 + 1 + 19 =
        /// 141.
        /// </summary>
        public int GetPreferredHeight()
        {
            int rowCount;
            if (MinimumRowCount > 0)
            {
                rowCount = (MinimumRowCount > rows.Count) ? MinimumRowCount : rows.Count;
            }
            else
            {
                rowCount = rows.Count;
            }
            if (m_preferredRowCount != -1) rowCount = m_preferredRowCount;
            // Each row counts RowHeight - 1 and each gap between rows counts 2, the same sum
            // AddMinimumRows and ActiveBounds use.
            int height = rowCount * (RowHeight - 1);
            height += (rowCount - 1) * 2;
            // add border
            height ++;

            if (Header != null)
            {
                height += HeaderHeight;
            }

            return height;
        }
        /// <summary>
        /// Searches the Items collection, not rows, for the first item whose first cell's ToString
        /// equals s exactly, with case counted. Returns -1 when none matches.
        /// </summary>
        public int FindString(string s)
        {
            int index = -1;
            for (int i = 0; i < items.Count; i++)
            {
                RowItemArray rowItems = items[i];
                if (rowItems[0].ToString() == s)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// p must be in screen coordinates, because each row's client rectangle is converted to the
        /// screen before the test. Rows are scanned in order, and points on separators, fillers or
        /// the header give -1.
        /// </summary>
        public int IndexFromPoint(Point p)
        {
            for (int i = 0; i < rows.Count; i++)
            {
                Rectangle myBounds = rows[i].ClientRectangle;
                Rectangle screenRect = rows[i].RectangleToScreen(myBounds);

                if (screenRect.Contains(p))
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Tests against the header panel's bounds, which are in listPanel's client coordinates.
        /// The test runs only when HasHeaderLine is set, so a header without a line always gives
        /// false.
        /// </summary>
        public bool InHeader(Point p)
        {
            if (HasHeaderLine)
            {
                return m_headerPanel.Bounds.Contains(p);
            }
            return false;
        }
        /// <summary>
        /// Moves the keyboard focus highlight. The old row loses focus and falls back to Selected
        /// or Normal with its delete button hidden. The new row shows Hover or SelectedHover with
        /// its delete button visible, and the panel scrolls to it. whichRow must be a valid index;
        /// asking for the row that already has focus does nothing, and no event is raised.
        /// </summary>
        public void SetFocusToRow(int whichRow)
        {
            if (whichRow != FocusIndex)
            {
                if (FocusIndex != -1)
                {
                    rows[FocusIndex].HasFocus = false;
                    if (rows[FocusIndex].Selected)
                    {
                        rows[FocusIndex].State = SelListRow.States.Selected;
                    }
                    else
                    {
                        rows[FocusIndex].State = SelListRow.States.Normal;
                    }
                    if (rows[FocusIndex].HasDeleteButton)
                    {
                        rows[FocusIndex].DeleteButtonState = SelListRow.States.Invisible;
                    }
                    rows[FocusIndex].Invalidate();
                }

                rows[whichRow].HasFocus = true;
                if (rows[whichRow].Selected)
                {
                    rows[whichRow].State = SelListRow.States.SelectedHover;
                    if (rows[whichRow].HasDeleteButton)
                    {
                        rows[whichRow].DeleteButtonState = SelListRow.States.SelectedHover;
                    }
                }
                else
                {
                    rows[whichRow].State = SelListRow.States.Hover;
                    if (rows[whichRow].HasDeleteButton)
                    {
                        rows[whichRow].DeleteButtonState = SelListRow.States.Normal;
                    }
                }
                rows[whichRow].Invalidate();
                listPanel.ScrollControlIntoView(rows[whichRow]);

                FocusIndex = whichRow;
            }
        }
        /// <summary>
        /// In One mode, clicking the row that is already selected clears the selection and
        /// m_selectedIndex, so a later click selects it again. In MultiExtended mode, holding
        /// Control adds the row to the selection; otherwise every other row is deselected first.
        /// </summary>
        private void SetSelectionToRow(int whichRow)
        {
            if (SelectionMode == SelectionMode.One)
            {
                // The old row is unmarked before the comparison below, so afterwards only the
                // clicked row is selected, or none.
                if (m_selectedIndex >= 0)
                {
                    SelListRow unselectedRow = rows[m_selectedIndex];
                    unselectedRow.Selected = false;
                    unselectedRow.Invalidate();
                }
                if (m_selectedIndex != whichRow) // set to row
                {
                    SelListRow selectedRow = rows[whichRow];
                    selectedRow.Selected = true;
                    selectedRow.Invalidate();
                    m_selectedIndex = whichRow;
                }
                else
                {
                    m_selectedIndex = -1;
                }
            }
            else if (SelectionMode == SelectionMode.MultiExtended && !Control.ModifierKeys.HasFlag(Keys.Control))
            {
                for (int rowIdx = 0; rowIdx < rows.Count; rowIdx++)
                {
                    if (rows[rowIdx].Selected)
                    {
                        rows[rowIdx].Selected = false;
                        rows[rowIdx].Invalidate();
                    }
                }
                SelListRow selectedRow = rows[whichRow];
                selectedRow.Selected = true;
                selectedRow.Invalidate();
                m_selectedIndex = whichRow;
            }
            else if (SelectionMode == SelectionMode.MultiExtended && Control.ModifierKeys.HasFlag(Keys.Control))
            {
                // m_selectedIndex follows the last row clicked, so SelectedIndex and
                // SelectedIndices show only that row while the others stay marked.
                SelListRow selectedRow = rows[whichRow];
                selectedRow.Selected = true;
                selectedRow.Invalidate();
                m_selectedIndex = whichRow;
            }
        }
        /// <summary>
        /// When no row has focus yet, as on first focus or after Clear, the first enabled row
        /// becomes the focus row and RowMouseHover is raised so listeners learn where the keyboard
        /// is. When focus returns to a list that kept its FocusIndex, the row is only redrawn. An
        /// empty list, or one with no enabled rows, keeps FocusIndex at -1.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            bool reportSelection = false;

            if (FocusIndex == -1 && rows.Count >= 1)
            {
                int i;
                for (i = 0; i < rows.Count; i++)
                {
                    if (rows[i].Enabled) break;
                }
                if (i < rows.Count)
                {
                    FocusIndex = i;
                    reportSelection = true;
                }
            }
            if (FocusIndex != -1)
            {
                rows[FocusIndex].HasFocus = true;
                if (rows[FocusIndex].Selected)
                {
                    rows[FocusIndex].State = SelListRow.States.SelectedHover;
                    if (rows[FocusIndex].HasDeleteButton)
                    {
                        rows[FocusIndex].DeleteButtonState = SelListRow.States.Selected;
                    }
                }
                else
                {
                    rows[FocusIndex].State = SelListRow.States.Hover;
                    if (rows[FocusIndex].HasDeleteButton)
                    {
                        rows[FocusIndex].DeleteButtonState = SelListRow.States.Normal;
                    }
                }
                rows[FocusIndex].Invalidate();
                if (reportSelection)
                {
                    SelListEventArgs se = new SelListEventArgs();
                    se.RowIndex = FocusIndex;
                    se.UserReference = rows[FocusIndex].UserReference;
                    OnRowMouseHover(se);
                }
            }
            base.OnGotFocus(e);
        }
        /// <summary>
        /// FocusIndex is kept, so the same row is highlighted again when focus returns. Only the
        /// row's look goes back to Selected or Normal, with its delete button hidden.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (FocusIndex != -1)
            {
                rows[FocusIndex].HasFocus = false;
                if (rows[FocusIndex].Selected)
                {
                    rows[FocusIndex].State = SelListRow.States.Selected;
                }
                else
                {
                    rows[FocusIndex].State = SelListRow.States.Normal;
                }
                if (rows[FocusIndex].HasDeleteButton)
                {
                    rows[FocusIndex].DeleteButtonState = SelListRow.States.Invisible;
                }
                rows[FocusIndex].Invalidate();
            }
            base.OnLostFocus(e);
        }
        /// <summary>
        /// Claims these keys as input so they reach OnKeyDown instead of being taken for dialog or
        /// focus navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            if (keyData == Keys.Space || keyData == Keys.Return
                || keyData == Keys.Return || keyData == Keys.Down
                || keyData == Keys.Up || keyData == Keys.Delete)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Acts on FocusIndex, not on the selection. keyPressHandled is reset first and set when a
        /// key is acted on, so OnKeyPress can swallow the matching character. base.OnKeyDown runs
        /// last, so KeyDown subscribers see Handled already set.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            keyPressHandled = false;
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                if (FocusIndex != -1)
                {
                    keyPressHandled = true;
                    SelListRow row = rows[FocusIndex];
                    // Return on a selected row acts like a double click. On any other row that is
                    // not disabled it shows the pushed look and raises RowClicked. This path calls
                    // OnRowClicked directly, so the selection itself does not change.
                    if (row.State == SelListRow.States.Selected || row.State == SelListRow.States.SelectedHover || row.State == SelListRow.States.SelectedPushed)
                    {
                        SelListEventArgs se = new SelListEventArgs();
                        se.RowIndex = FocusIndex;
                        se.UserReference = row.UserReference;
                        OnRowDoubleClicked(se);
                    }
                    else
                    {
                        if (row.State != SelListRow.States.Disabled)
                        {
                            if (row.State == SelListRow.States.Normal)
                            {
                                row.State = SelListRow.States.Pushed;
                            }
                            else if (row.State == SelListRow.States.Selected)
                            {
                                row.State = SelListRow.States.SelectedPushed;
                            }
                            // Update repaints at once, so the pushed look is drawn before
                            // RowClicked handlers run.
                            row.Update();

                            SelListEventArgs se = new SelListEventArgs();
                            se.RowIndex = FocusIndex;
                            se.UserReference = row.UserReference;
                            OnRowClicked(se);
                        }
                    }
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                // Space selects the focused row when it is not already selected, unmarks only the
                // row in m_selectedIndex, and raises SelectedIndexChanged. An already selected or
                // disabled row is left as it is.
                if (Selectable && FocusIndex != -1 && m_selectedIndex != FocusIndex)
                {
                    SelListRow newRow = rows[FocusIndex];
                    if (newRow.State != SelListRow.States.Disabled)
                    {
                        keyPressHandled = true;
                        if (m_selectedIndex != -1)
                        {
                            SelListRow oldRow = rows[m_selectedIndex];
                            oldRow.Selected = false;
                            oldRow.State = SelListRow.States.Normal;
                        }
                        newRow.Selected = true;
                        newRow.State = SelListRow.States.Selected;
                        if (newRow.HasDeleteButton)
                        {
                            newRow.DeleteButtonState = SelListRow.States.Selected;
                        }
                        m_selectedIndex = FocusIndex;

                        EventArgs se = new EventArgs();
                        OnSelectedIndexChanged(se);
                        e.Handled = true;
                    }
                }
                // Runs after the selection step, so one press can both select and activate.
                // keyPressHandled is set here even for a disabled row, which still swallows the
                // space character.
                if (SpaceActivatesRow && FocusIndex != -1)
                {
                    keyPressHandled = true;
                    SelListRow row = rows[FocusIndex];
                    if (row.State != SelListRow.States.Disabled)
                    {
                        row.State = SelListRow.States.SelectedPushed;
                        row.Update();

                        SelListEventArgs se = new SelListEventArgs();
                        se.RowIndex = FocusIndex;
                        se.UserReference = row.UserReference;
                        OnRowClicked(se);
                    }
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.Up)
            {
                // Steps upward over disabled rows. If every row above is disabled, focus stays
                // where it is; otherwise RowMouseHover reports the new focus row.
                if (FocusIndex != -1 && FocusIndex > 0)
                {
                    int newFocus = FocusIndex;
                    while (--newFocus >= 0)
                    {
                        if (rows[newFocus].Enabled) break;
                    }
                    if (newFocus >= 0)
                    {
                        SetFocusToRow(newFocus);
                        e.Handled = true;
                        SelListEventArgs se = new SelListEventArgs();
                        se.RowIndex = FocusIndex;
                        se.UserReference = rows[FocusIndex].UserReference;
                        OnRowMouseHover(se);
                    }
                }
                else if (FocusIndex == 0 && UpArrowKeyTabsOut)
                {
                    e.Handled = true;
                    // Shift+Tab is sent as a keystroke, moving focus to the previous tab stop.
                    System.Windows.Forms.SendKeys.Send("+{TAB}");
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                // Works like Up, moving downward. In an empty list FocusIndex -1 equals rows.Count
                // - 1, so the tab-out branch below can run.
                if (FocusIndex != -1 && FocusIndex < rows.Count - 1)
                {
                    int newFocus = FocusIndex;
                    while (++newFocus < rows.Count)
                    {
                        if (rows[newFocus].Enabled) break;
                    }
                    if (newFocus != rows.Count)
                    {
                        SetFocusToRow(newFocus);
                        e.Handled = true;
                        SelListEventArgs se = new SelListEventArgs();
                        se.RowIndex = FocusIndex;
                        se.UserReference = rows[FocusIndex].UserReference;
                        OnRowMouseHover(se);
                    }
                }
                else if (FocusIndex == rows.Count - 1 && DownArrowKeyTabsOut)
                {
                    e.Handled = true;
                    System.Windows.Forms.SendKeys.Send("{TAB}");
                }
            }
            else if (e.KeyCode == Keys.Delete && FocusIndex != -1)
            {
                // Delete only raises DeleteItem; removing the row is left to the handler.
                SelListRow row = rows[FocusIndex];
                if (row.HasDeleteButton && row.State != SelListRow.States.Disabled)
                {
                    e.Handled = true;
                    SelListEventArgs se = new SelListEventArgs();
                    se.RowIndex = FocusIndex;
                    se.UserReference = rows[FocusIndex].UserReference;
                    OnDeleteItem(se);
                }
            }
            base.OnKeyDown(e);
        }
        /// <summary>
        /// Swallows the character of a key OnKeyDown handled and skips base.OnKeyPress, so KeyPress
        /// subscribers do not see it. Otherwise a letter moves focus to the next row after the
        /// current one, wrapping round, whose first cell text starts with that letter, ignoring
        /// case. With rows Apple, Banana, Avocado and focus on 0, pressing a focuses Avocado, and
        /// pressing it again wraps to Apple. If no row matches, focus stays.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (keyPressHandled)
            {
                e.Handled = true;
            }
            else
            {
                if (char.IsLetter(e.KeyChar) && rows.Count > 0)
                {
                    int newFocus = FocusIndex + 1;
                    if (newFocus >= rows.Count) newFocus = 0;
                    int startPoint = newFocus;
                    do
                    {
                        // A row whose first cell has no text never matches.
                        string rowText = rows[newFocus].RowItems[0].Text;
                        if (!string.IsNullOrEmpty(rowText) && Char.ToUpper(rowText[0]) == Char.ToUpper(e.KeyChar))
                        {
                            SetFocusToRow(newFocus);
                            e.Handled = true;
                            break;
                        }
                        newFocus++;
                        if (newFocus >= rows.Count) newFocus = 0;

                    } while (newFocus != startPoint);
                }
                base.OnKeyPress(e);
            }
        }
        /// <summary>
        /// Returns the rows' area in the parent's coordinates, starting below the header when there
        /// is one. With MinimumRowCount set, the height covers only the real rows, by the same row
        /// sum as AddMinimumRows, and is 0 for no rows. Otherwise it is the control's full height.
        /// </summary>
        public Rectangle ActiveBounds()
        {
            int locY = this.Bounds.Top;
            if (Header != null || HasHeaderLine)
            {
                locY += HeaderHeight;
            }
            int rowBottom = 0;
            if (MinimumRowCount > 0)
            {
                if (rows.Count != 0)
                {
                    rowBottom += (rows.Count * (RowHeight - 1)) + ((rows.Count - 1) * 2);
                }
            }
            else
            {
                rowBottom = this.Bounds.Height;
            }

            Rectangle retRect = new Rectangle(this.Bounds.X, locY, this.Bounds.Width, rowBottom);
            return retRect;
        }
        /// <summary>
        /// Reruns the width layout in OnResize without a size change, for example after
        /// HasVerticalScroll changes or added rows push the content past the panel height.
        /// </summary>
        public void ForceResizeEvent()
        {
            EventArgs se = new EventArgs();
            OnResize(se);
        }
        /// <summary>
        /// Works out one width for the list panel and every child. The scroll bar width is taken
        /// off only when the content is taller than the panel and scrolling is on; otherwise 1
        /// pixel is taken off. With width 300, overflowing content and a 17-pixel scroll bar,
        /// everything becomes 283 wide. Heights and positions are not changed.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Size size = listPanel.Size;
            Size parentSize = this.Size;

            int innerWidth = this.Width;
            int panelHeight = listPanel.Height;
            Size prefSize = listPanel.PreferredSize;
            if (prefSize.Height > panelHeight)
            {
                if (HasVerticalScroll)
                {
                    innerWidth -= SystemInformation.VerticalScrollBarWidth;
                }

            }
            else
            {
                innerWidth -= 1;
            }

            listPanel.Width = innerWidth;
            foreach (Control ctrl in listPanel.Controls)
            {
                ctrl.Width = innerWidth;
            }

            // The header panel's own children, its row and line, sit one level down and are sized
            // here.
            if (m_headerPanel != null)
            {
                m_headerPanel.Width = innerWidth;
                foreach (Control ctrl in m_headerPanel.Controls)
                {
                    ctrl.Width = innerWidth;
                }
            }
            if (m_headerLineControl != null)
            {
                m_headerLineControl.Width = innerWidth;
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        /// <summary>
        /// Raises this class's SelectedIndexChanged event before the base notification.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
            base.OnSelectedIndexChanged(e);
        }
        protected void OnRowMouseHover(SelListEventArgs e)
        {
            if (RowMouseHover != null)
            {
                RowMouseHover(this, e);
            }
        }
        /// <summary>
        /// Raises MouseLeave for the whole list only when the cursor has really left the rows:
        /// outside the control, or inside it but over no row and no separator between rows. Moving
        /// across a separator from one row to the next raises nothing, while the header and the
        /// filler area count as leaving.
        /// </summary>
        protected void OnRowMouseLeave(SelListEventArgs e)
        {
            bool hideHover = false;
            // Cursor.Position is in screen coordinates, so it is converted into each control's
            // client space before testing.
            Point cursorControlCoordPos = PointToClient(Cursor.Position);
            Rectangle controlBounds = new Rectangle(0, 0, Size.Width, Size.Height);
            if (!controlBounds.Contains(cursorControlCoordPos))
            {
                hideHover = true;
            }
            else
            {
                hideHover = true;
                foreach (SelListRow row in rows)
                {
                    Point cursorRowCoordPos = row.PointToClient(Cursor.Position);
                    Rectangle rowBounds = new Rectangle(0, 0, row.Size.Width, row.Size.Height);
                    if (rowBounds.Contains(cursorRowCoordPos))
                    {
                        hideHover = false;
                        break;
                    }
                }
                if (hideHover)
                {
                    foreach (SimpleLine sep in separators)
                    {
                        Point cursorSepCoordPos = sep.PointToClient(Cursor.Position);
                        Rectangle sepBounds = new Rectangle(0, 0, sep.Size.Width, sep.Size.Height);
                        if (sepBounds.Contains(cursorSepCoordPos))
                        {
                            hideHover = false;
                            break;
                        }
                    }
                }
            }
            if (hideHover)
            {
                OnMouseLeave(e);
            }
        }
        protected void OnHoverIndexChanged(SelListEventArgs e)
        {
            if (HoverIndexChanged != null)
            {
                HoverIndexChanged(this, e);
            }
            base.OnSelectedIndexChanged(e);
        }
        protected void OnRowClicked(SelListEventArgs se)
        {
            if (RowClicked != null)
            {
                RowClicked(this, se);
            }
        }
        protected void OnRowRightClicked(SelListEventArgs se)
        {
            if (RowRightClicked != null)
            {
                RowRightClicked(this, se);
            }
        }
        protected void OnRowDoubleClicked(SelListEventArgs se)
        {
            if (RowDoubleClicked != null)
            {
                RowDoubleClicked(this, se);
            }
        }
        protected void OnDeleteItem(SelListEventArgs se)
        {
            if (DeleteItem != null)
            {
                DeleteItem(this, se);
            }
        }
        /// <summary>
        /// Subscribed to each row's MouseMove. Converts the row-relative point to the screen for
        /// IndexFromPoint and raises HoverIndexChanged on every move, even when the index is
        /// unchanged. RowIndex and UserReference are -1 when the point is on no row.
        /// </summary>
        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            Control obj = (Control)sender;
            int idx = IndexFromPoint(obj.PointToScreen(e.Location));
            if (idx == -1)
            {
                SelListEventArgs se2 = new SelListEventArgs();
                se2.RowIndex = -1;
                se2.UserReference = -1;
                OnHoverIndexChanged(se2);
            }
            else
            {
                SelListEventArgs se2 = new SelListEventArgs();
                se2.RowIndex = idx;
                se2.UserReference = rows[idx].UserReference;
                OnHoverIndexChanged(se2);
            }
            return;
        }

        /// <summary>
        /// A click on a row's delete button becomes DeleteItem, the same event the Delete key
        /// raises.
        /// </summary>
        private void HandleRowDelete(object sender, SelListEventArgs e)
        {
            OnDeleteItem(e);
        }
        /// <summary>
        /// Updates the selection and raises SelectedIndexChanged before RowClicked, so RowClicked
        /// handlers see the new selection. In a selectable list, SelectedIndexChanged is raised on
        /// every click, including one that clears the selection.
        /// </summary>
        private void HandleRowClicked(object sender, SelListEventArgs e)
        {
            if (Selectable)
            {
                SetSelectionToRow(e.RowIndex);
                // call selected change event
                EventArgs ea = new EventArgs();
                OnSelectedIndexChanged(ea);
            }
            OnRowClicked(e);
        }
        private void HandleRowRightClicked(object sender, SelListEventArgs e)
        {
            OnRowRightClicked(e);
        }
        private void HandleRowDoubleClicked(object sender, SelListEventArgs e)
        {
            OnRowDoubleClicked(e);
        }
        /// <summary>
        /// Row hover is passed on unchanged; HoverIndexChanged comes separately, from mouse moves.
        /// </summary>
        private void HandleRowMouseHover(object sender, SelListEventArgs se)
        {
            OnRowMouseHover(se);
        }
        /// <summary>
        /// Leaving a row goes through OnRowMouseLeave, which decides whether the list as a whole
        /// was left.
        /// </summary>
        private void HandleRowMouseLeave(object sender, SelListEventArgs se)
        {
            OnRowMouseLeave(se);
        }
    }
}

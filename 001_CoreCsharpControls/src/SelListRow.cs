/*
 * An owner-drawn WinForms row control. It paints a list of column items (text, action buttons and
 * graphics) and an optional delete button, and swaps its background and button images as mouse
 * input moves it through the States values. A press is remembered in clicked or
 * deleteButtonClicked, and the release decides whether RowClicked or RowDeleted is raised. Two
 * timers restart while the pointer moves more than a few pixels: one raises RowMouseHover, the
 * other shows a column's or the delete button's tooltip. Painting, tooltip hit-testing and tooltip
 * sizing each walk the columns the same way, so they must stay in step.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CoreCsharpControls
{
	public class SelListRow : UserControl
	{
		/// <summary>
		/// Values double as indices into the two image arrays, so their order must match the
		/// arrays; the Disabled and Invisible slots hold no image.
		/// </summary>
		public enum States
		{
			Normal, Hover, Pushed, Selected, SelectedHover,
			SelectedPushed, Disabled, Invisible
		}

		#region members

		/// <summary>
		/// One-shot: its tick handler stops it, so RowMouseHover fires at most once per entry
		/// unless a move of more than hoverTolerance restarts it first.
		/// </summary>
		private System.Windows.Forms.Timer hoverTimer;
		/// <summary>
		/// Never stopped by its own tick, so it fires every 800 ms while the pointer is inside the
		/// row; ShowToolTipAt skips text that is already showing.
		/// </summary>
		private System.Windows.Forms.Timer tooltipHoverTimer;
		/// <summary>
		/// Reference point for the movement tolerance, shared by both timers; it is only updated
		/// when a timer restarts.
		/// </summary>
		private Point lastMouseLocation;
		/// <summary>
		/// A move counts only if it exceeds 4 pixels on either axis: (10,10) to (15,10) restarts
		/// the timers, (10,10) to (14,10) does not.
		/// </summary>
		private const int hoverTolerance = 4;
		// listbox that holds this object
		public ListBox lb;

		// the specific reference of this object, used to identify this object at runtime
		int m_index;

		// a user specified reference
		Object m_userReference;

		// array indices must match States enumeration order that defines enumeration
		private Image[] m_bkgImages;
		private Image[] m_delButtonImages;

		/// <summary>
		/// The delete button has its own state, separate from m_state; Invisible hides it because
		/// that image slot is null.
		/// </summary>
		private bool m_hasDeleteButton;
		private Point m_deleteButtonLocation;

		private States m_deleteButtonState;
		private Image m_curDeleteButtonImage;

		private States m_state;
		private bool m_selectable;
		private bool m_selected;
		private bool m_hasFocus;
		/// <summary>
		/// Set by a press outside the delete button and cleared on every release; it keeps the
		/// pushed look while the button is held.
		/// </summary>
		private bool clicked;
		/// <summary>
		/// Static and blank rows ignore State changes and mouse handling; blank rows also skip
		/// custom painting.
		/// </summary>
		private bool m_isStatic;  // static

		private bool m_isBlank;

		private RowItemArray m_rowItems;

		/// <summary>
		/// Set by a press that lands on the delete button; RowDeleted needs both this flag and a
		/// release inside the button.
		/// </summary>
		private bool deleteButtonClicked;
		#endregion

		#region event declarations

		/// <summary>
		/// Each event carries this row's index and user reference in SelListEventArgs.
		/// </summary>
		public event SelListEventHandler RowClicked;
		public event SelListEventHandler RowRightClicked;
		public event SelListEventHandler RowDoubleClicked;
		public event SelListEventHandler RowDeleted;
		public event SelListEventHandler RowMouseHover;
		public event SelListEventHandler RowMouseLeave;

		#endregion

		/// <summary>
		/// When controlGraphics is null the image arrays are never created: the State setter then
		/// sets no images, and the delete-button members must not be used.
		/// </summary>
		public SelListRow(int rowIndex, Object userReference, SelListGraphics controlGraphics)
		{
			hoverTimer = new System.Windows.Forms.Timer();
			// Matches the system's mouse-hover delay, so RowMouseHover follows the same timing as
			// the standard hover.
			hoverTimer.Interval = SystemInformation.MouseHoverTime;
			hoverTimer.Tick += new EventHandler(hoverTimer_Tick);

			tooltipHoverTimer = new System.Windows.Forms.Timer();
			tooltipHoverTimer.Interval = 800;
			tooltipHoverTimer.Tick += new EventHandler(tooltipHoverTimer_Tick);

			m_index = rowIndex;
			m_userReference = userReference;
			HasFocus = false;

			if (controlGraphics != null)
			{
				// Both arrays get one slot per States value (8). The Disabled and Invisible
				// background slots stay null, so those states show no background image.
				m_bkgImages = new Image[Enum.GetNames(typeof(States)).Length];
				m_bkgImages[(int)SelListRow.States.Normal] = controlGraphics.NormalBackground;
				m_bkgImages[(int)SelListRow.States.Hover] = controlGraphics.HoverBackground;
				m_bkgImages[(int)SelListRow.States.Pushed] = controlGraphics.ClickedBackground;
				m_bkgImages[(int)SelListRow.States.Selected] = controlGraphics.SelectedNormalBackground;
				m_bkgImages[(int)SelListRow.States.SelectedHover] = controlGraphics.SelectedHoverBackground;
				m_bkgImages[(int)SelListRow.States.SelectedPushed] = controlGraphics.SelectedClickedBackground;

				m_delButtonImages = new Image[Enum.GetNames(typeof(States)).Length];
				m_delButtonImages[(int)SelListRow.States.Normal] = controlGraphics.DelButtonNormal;
				m_delButtonImages[(int)SelListRow.States.Hover] = controlGraphics.DelButtonHover;
				m_delButtonImages[(int)SelListRow.States.Pushed] = controlGraphics.DelButtonClicked;
				m_delButtonImages[(int)SelListRow.States.Selected] = controlGraphics.DelButtonSelectedNormal;
				m_delButtonImages[(int)SelListRow.States.SelectedHover] = controlGraphics.DelButtonSelectedHover;
				m_delButtonImages[(int)SelListRow.States.SelectedPushed] = controlGraphics.DelButtonSelectedClicked;
				m_delButtonImages[(int)SelListRow.States.Invisible] = null;
				// m_state is still its default, Normal, so the row starts with the normal
				// background.
				BackgroundImage = m_bkgImages[(int)m_state];
				HasDeleteButton = false;
				// Moving from the default Normal to Invisible stores a null image; the button
				// location is still (0,0) at this point.
				DeleteButtonState = States.Invisible;
			}

			// The row repaints whenever its state changes, so double buffering with all painting
			// in WM_PAINT keeps those repaints from flickering; ResizeRedraw repaints the whole
			// row on resize.
			SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			DeleteButtonToolTip = "Delete" ;
		}

		protected override void Dispose(bool disposing)
		{
			// Stopping the timers keeps their ticks from reaching a disposed control.
			hoverTimer.Stop();
			tooltipHoverTimer.Stop();
			if (ToolTipProvider != null)
				ToolTipProvider.RemoveAll();
			base.Dispose(disposing);
		}

		protected override Size DefaultSize { get { return new Size(120, 24); } }

		#region drawing

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			// A blank row shows only what base painting draws.
			if (IsBlank)
				return;

			// x is the right edge of the previous column. A left-aligned item starts Offset past
			// it, while a right-aligned item is placed at Width - Offset regardless of earlier
			// columns. For example, with Width 200, a left item (offset 5, width 50) spans 5–55
			// and a right item with offset 30 starts at 170.
			int x = 0;
			for (int i = 0; i < RowItems.Count; i++)
			{
				RowItem item = RowItems[i];
				int xcoord = x;
				if (item.Alignment == RowItem.Alignments.leftAlign)
					xcoord += item.Offset;
				else if (item.Alignment == RowItem.Alignments.rightAlign)
					xcoord = Width - item.Offset;
				else
					throw new NotImplementedException();
				int width;
				// WidthProportion is a percentage of the space left after fixed columns: Width
				// 300, FixedColumnsWidth 100 and proportion 50 give 100.
				if (item.WidthProportion > 0)
					width = ((Width - FixedColumnsWidth) * item.WidthProportion) / 100;
				else
					width = item.Width;

				// Exact type checks, so a subclass of any of these types draws nothing but still
				// advances x.
				if (item.GetType() == typeof(RowItem))
				{
					SolidBrush brush;
					if (!Selected)
						brush = new SolidBrush(item.NormalColor);
					else
						brush = new SolidBrush(item.SelectedColor);
					// Text stays on one line, is vertically centred, and is cut with an ellipsis
					// when it overflows its column.
					StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Center;
					format.Trimming = StringTrimming.EllipsisCharacter;
					RectangleF textRect = new RectangleF(xcoord, 0, width, Height);
					pe.Graphics.DrawString(item.ToString(), item.Font, brush, textRect, format);
					brush.Dispose();
					format.Dispose();
				}
				else if (item.GetType() == typeof(ActionButtonItem))
				{
					ActionButtonItem bItem = (ActionButtonItem)item;
					Image img = null;
					// A VisibleOnlyOnHover button is drawn only in hover and pushed states;
					// Disabled and Invisible draw no action button at all.
					if ((State == States.Normal || State == States.Selected))
					{
						if (!bItem.VisibleOnlyOnHover) img = bItem.NormalImage;
					}
					else if (State == States.Hover || State == States.SelectedHover)
						img = bItem.HoverImage;
					else if (State == States.Pushed || State == States.SelectedPushed)
						img = bItem.ClickedImage;
					if (img != null)
					{
						// Centres the image vertically: Height 24 and an image 16 high give y = 4.
						int y = (Height - img.Height) / 2;
						pe.Graphics.DrawImage(img, xcoord, y);
					}
				}
				else if (item.GetType() == typeof(GraphicItem))
				{
					GraphicItem gItem = (GraphicItem)item;
					Image gitem = null;
					// Graphic items also fall back to their normal image when disabled.
					if (State == States.Normal || State == States.Selected)
						gitem = gItem.NormalImage;
					else if (State == States.Hover || State == States.SelectedHover)
						gitem = gItem.HoverImage;
					else if (State == States.Pushed || State == States.SelectedPushed)
						gitem = gItem.ClickedImage;
					else if (State == States.Disabled)
						gitem = gItem.NormalImage;
					if (gitem != null)
					{
						int y = (Height - gitem.Height) / 2;
						pe.Graphics.DrawImage(gitem, xcoord, y);
					}
				}

				x = xcoord + width;
			}

			if (HasFocus)
			{
				int b = 3;
				// The focus rectangle is inset by 3 px. With the delete button showing, it loses
				// another 1.5 button widths: Width 200 and a 16 px button give 194 - 24 = 170.
				Rectangle rect = new Rectangle(b, b, Width - (2 * b), Height - (2 * b));
				if (HasDeleteButton && m_deleteButtonState != States.Invisible)
					rect.Width -= m_delButtonImages[(int)m_deleteButtonState].Width + (m_delButtonImages[(int)m_deleteButtonState].Width / 2);
				ControlPaint.DrawFocusRectangle(pe.Graphics, rect, this.ForeColor, Color.Empty);
			}
			// The delete button is drawn last, on top of the columns.
			if (HasDeleteButton && m_delButtonImages[(int)m_deleteButtonState] != null)
				pe.Graphics.DrawImage(m_delButtonImages[(int)m_deleteButtonState], m_deleteButtonLocation);
		}

		bool inDeleteButton(int x, int y)
		{
			// Hit test against the Normal image's bounds in every state, inclusive on all four
			// edges; it needs the image arrays to exist.
			bool b = x >= m_deleteButtonLocation.X
				&& x <= m_deleteButtonLocation.X + m_delButtonImages[(int)SelListRow.States.Normal].Width
				&& y >= m_deleteButtonLocation.Y
				&& y <= m_deleteButtonLocation.Y + m_delButtonImages[(int)SelListRow.States.Normal].Height;
			return b;
		}
		#endregion

		#region properties

		public Object UserReference
		{
			get { return m_userReference; }
			set { m_userReference = value; }
		}

		public bool HasDeleteButton
		{
			get { return m_hasDeleteButton; }
			// Turning the button on needs RowItems and the image arrays to be set; turning it off
			// only hides the button and keeps its location.
			set
			{
				if (m_hasDeleteButton != value)
				{
					if (value)
					{
						int deleteSpace = 0;
						if (RowItems.Count == 1)
							deleteSpace = m_delButtonImages[(int)SelListRow.States.Normal].Width - 1;
						else
						{


							int x = 0;
							for (int i = 0; i < RowItems.Count; i++)
							{
								RowItem item = RowItems[i];
								int xcoord = x;
								if (item.Alignment == RowItem.Alignments.leftAlign)
									xcoord += item.Offset;
								else if (item.Alignment == RowItem.Alignments.rightAlign)
									xcoord = Width - item.Offset;
								else
									throw new NotImplementedException();
								int width;
								if (item.WidthProportion > 0)
									width = ((Width - FixedColumnsWidth) * item.WidthProportion) / 100;
								else
									width = item.Width;

								x = xcoord + width;
							}
							deleteSpace = Size.Width - x;
						}
						// Places the button 1.5 widths in from the right edge, centred vertically:
						// Width 200 and a 16x16 button in a 24 px row give (176, 4).
						m_deleteButtonLocation = new Point(Size.Width - (m_delButtonImages[(int)SelListRow.States.Normal].Width) - (m_delButtonImages[(int)SelListRow.States.Normal].Width / 2),
							(Height - m_delButtonImages[(int)SelListRow.States.Normal].Height) / 2);
					}
					m_hasDeleteButton = value;
					Invalidate();
				}
			}
		}

		// gets the width of the delete button, or 0 if show delete button property is false
		public int DeleteButtonWidth
		{
			get
			{
				if (HasDeleteButton)
					return m_delButtonImages[(int)SelListRow.States.Normal].Width;
				else
					return 0;
			}
		}

		public States State
		{
			get { return m_state; }
			set
			{
				if (IsStatic || IsBlank)
					return;
				if (m_state != value)
				{
					// Any state other than Disabled re-enables the control. This is set before
					// m_state is stored.
					Enabled = !(value == States.Disabled);
					m_state = value;
					// background image
					this.BackgroundImage = m_bkgImages?[(int)m_state];
					// delete button image
					m_curDeleteButtonImage = m_delButtonImages?[(int)m_state];
					Invalidate();
				}
			}
		}

		public States DeleteButtonState
		{
			get { return m_deleteButtonState; }
			// Unlike State, this setter indexes m_delButtonImages directly, so the row must have
			// been built with graphics.
			set
			{
				if (m_deleteButtonState != value)
				{
					m_deleteButtonState = value;
					m_curDeleteButtonImage = m_delButtonImages[(int)m_deleteButtonState];
					if (m_delButtonImages[(int)SelListRow.States.Normal] != null)
					{
						Rectangle r = new Rectangle(m_deleteButtonLocation, m_delButtonImages[(int)SelListRow.States.Normal].Size);
						// Only the button's rectangle is repainted, not the whole row.
						Invalidate(r);
					}
				}
			}
		}

		public bool IsBlank
		{
			get { return m_isBlank; }
			set { m_isBlank = value; }
		}

		public bool IsStatic
		{
			get { return m_isStatic; }
			set { m_isStatic = value; }
		}

		/// <summary>
		/// Only mouse handling reads this: a release selects the row only when it is true. Setting
		/// Selected directly ignores it.
		/// </summary>
		public bool Selectable
		{
			get { return m_selectable; }
			set { m_selectable = value; }
		}

		public bool Selected
		{
			get { return m_selected; }
			set
			{
				if (m_selected != value)
				{
					m_selected = value;
					// Each resting, hover or pushed state maps to its selected twin and back, e.g.
					// Hover becomes SelectedHover. Disabled and Invisible are left alone. On
					// static or blank rows the State setter ignores the change, so only the flag
					// moves.
					if (m_selected)
					{
						switch (State)
						{
							case States.Normal:
								State = States.Selected;
								break;
							case States.Hover:
								State = States.SelectedHover;
								break;
							case States.Pushed:
								State = States.SelectedPushed;
								break;
							default: break;
						}
					}
					else
					{
						switch (State)
						{
							case States.Selected:
								State = States.Normal;
								break;
							case States.SelectedHover:
								State = States.Hover;
								break;
							case States.SelectedPushed:
								State = States.Pushed;
								break;
							default: break;
						}
					}
				}
			}
		}

		public bool HasFocus
		{
			get { return m_hasFocus; }
			// Nothing is invalidated here: the focus rectangle appears at the next repaint, and
			// OnMouseLeave reads this flag to choose the look the row keeps.
			set { m_hasFocus = value; }
		}

		public float TextLeftMargin { get; set; }

		/// <summary>
		/// Subtracted from the row width before any WidthProportion is applied.
		/// </summary>
		public int FixedColumnsWidth { get; set; }

		public RowItemArray RowItems
		{
			get { return m_rowItems; }
			set
			{
				m_rowItems = value;
				// Tooltips depend on column widths, so they are recomputed whenever the items are
				// replaced.
				SetRowItemToolTips();
			}
		}

		/// <summary>
		/// Optional; when null, no tooltips are shown.
		/// </summary>
		public ToolTip ToolTipProvider { get; set; }

		public string DeleteButtonToolTip { get; set; }
		#endregion
		#region mouse events

		protected override void OnMouseEnter(EventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
			{
				base.OnMouseEnter(e);
				return;
			}

			// On entry the delete button takes its resting look. It only switches to its hover
			// look once OnMouseMove finds the pointer over it.
			hoverTimer.Start();
			tooltipHoverTimer.Start();
			if (Selected)
			{
				State = States.SelectedHover;
				if (HasDeleteButton)
					DeleteButtonState = States.Selected;
			}
			else
			{
				State = States.Hover;
				if (HasDeleteButton)
					DeleteButtonState = States.Normal;
			}
			base.OnMouseEnter(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
			{
				base.OnMouseMove(e);
				return;
			}

			// After RowMouseHover has fired this timer is disabled, so moves no longer restart it
			// until the pointer re-enters.
			if (hoverTimer.Enabled)
			{
				if (Math.Abs(e.Location.X - lastMouseLocation.X) > hoverTolerance ||
					Math.Abs(e.Location.Y - lastMouseLocation.Y) > hoverTolerance)
				{
					hoverTimer.Stop();
					hoverTimer.Start();
					// Left for the tooltip timer's block to update, so that timer restarts too.
					if (!tooltipHoverTimer.Enabled)
						lastMouseLocation = e.Location;
				}
			}
			if (tooltipHoverTimer.Enabled)
			{
				if (Math.Abs(e.Location.X - lastMouseLocation.X) > hoverTolerance ||
					Math.Abs(e.Location.Y - lastMouseLocation.Y) > hoverTolerance)
				{
					tooltipHoverTimer.Stop();
					tooltipHoverTimer.Start();
					lastMouseLocation = e.Location;
				}
			}

			Rectangle clientRect = new Rectangle(0, 0, Size.Width, Size.Height);
			// While a button is held, moves outside the row still arrive here. The row then drops
			// its pushed look and hides the delete button until the pointer returns.
			if (clientRect.Contains(e.X, e.Y))
			{
				if (clicked)
					State = (Selected ? States.SelectedPushed : States.Pushed);
				else
					State = (Selected ? States.SelectedHover : States.Hover);
				if (HasDeleteButton)
				{
					if (inDeleteButton(e.X, e.Y))
					{
						// The button shows its pushed look only if the press began on it. A press
						// that began elsewhere leaves it in its resting look even while the
						// pointer is over it.
						if (deleteButtonClicked)
							DeleteButtonState = (Selected ? States.SelectedPushed : States.Pushed);
						else if (clicked)
							DeleteButtonState = (Selected ? States.Selected : States.Normal);
						else
							DeleteButtonState = (Selected ? States.SelectedHover : States.Hover);
					}
					else
					{
						DeleteButtonState = (Selected ? States.Selected : States.Normal);
					}
				}
			}
			else
			{
				State = (Selected ? States.Selected : States.Normal);
				if (HasDeleteButton)
					DeleteButtonState = States.Invisible;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
			{
				base.OnMouseDown(e);
				return;
			}

			// Any mouse button, including the right one, sets one of the press flags here.
			if (HasDeleteButton && inDeleteButton(e.X, e.Y))
			{
				// A non-selectable row always uses the plain Pushed image for its delete button.
				if (Selectable)
					DeleteButtonState = (Selected ? States.SelectedPushed : States.Pushed);
				else
					DeleteButtonState = States.Pushed;
				deleteButtonClicked = true;
			}
			else
			{
				if (Selectable && Selected)
					State = States.SelectedPushed;
				else
					State = States.Pushed;

				clicked = true;
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
			{
				base.OnDoubleClick(e);
				return;
			}

			// The presses and releases around a double-click still pass through OnMouseDown and
			// OnMouseUp, so RowClicked is raised for them as well.
			SelListEventArgs args = new SelListEventArgs();
			args.RowIndex = m_index;
			args.UserReference = m_userReference;
			OnMouseDoubleClick(args);
			base.OnDoubleClick(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
			{
				base.OnMouseUp(e);
				return;
			}

			// A right release raises RowRightClicked wherever the pointer is, without selecting
			// the row.
			if (e.Button == MouseButtons.Right)
			{
				SelListEventArgs args = new SelListEventArgs();
				args.RowIndex = m_index;
				args.UserReference = m_userReference;
				OnMouseRightClick(args);
				// The right press set a press flag too; clear it so a later left release is read afresh.
				clicked = false;
				deleteButtonClicked = false;
				base.OnMouseUp(e);
				return;
			}
			if (ToolTipProvider != null)
				ToolTipProvider.Show(null, this); // removes the tooltip from view
			if (clicked)
			{
				Rectangle r = this.Bounds;
				r.Offset(-r.X, -r.Y);
				// Bounds moved to the origin gives the client rectangle, so releasing outside the
				// row cancels the click. A selectable row becomes Selected before RowClicked, so
				// handlers see the new selection.
				if (r.Contains(e.X, e.Y))
				{
					if (Selectable)
						Selected = true;
					SelListEventArgs args = new SelListEventArgs();
					args.RowIndex = m_index;
					args.UserReference = m_userReference;
					OnMouseClick(args);
				}
			}
			else if (deleteButtonClicked && inDeleteButton(e.X, e.Y))
			{
				SelListEventArgs args = new SelListEventArgs();
				args.RowIndex = m_index;
				args.UserReference = m_userReference;
				OnDeleted(args);
			}
			clicked = false;
			deleteButtonClicked = false;
			base.OnMouseUp(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			if (ToolTipProvider != null)
				ToolTipProvider.Show(null, this);// removes the tooltip from view
			// Both timers stop, so neither hover nor tooltip ticks arrive after the pointer has
			// left.
			hoverTimer.Stop();
			tooltipHoverTimer.Stop();
			if (!IsBlank && !IsStatic && State != States.Disabled)
			{
				if (Selected)
					State = States.Selected;
				else
					State = States.Normal;
				if (HasDeleteButton)
					DeleteButtonState = States.Invisible;
			}
			// The final look depends on HasFocus: a focused row keeps its hover look with a
			// resting delete button, otherwise the row rests and the button hides.
			if (HasFocus)
			{
				if (Selected)
				{
					State = States.SelectedHover;
					if (HasDeleteButton)
						DeleteButtonState = States.Selected;
				}
				else
				{
					State = States.Hover;
					if (HasDeleteButton)
						DeleteButtonState = States.Normal;
				}
			}
			else
			{
				if (Selected)
					State = States.Selected;
				else
					State = States.Normal;
				if (HasDeleteButton)
					DeleteButtonState = States.Invisible;
			}
			// Raised for every row, including blank and static ones.
			if (RowMouseLeave != null)
			{
				SelListEventArgs args = new SelListEventArgs();
				args.RowIndex = m_index;
				args.UserReference = m_userReference;
				RowMouseLeave(this, args);
			}

			base.OnMouseLeave(e);
		}

		protected void hoverTimer_Tick(object sender, EventArgs e)
		{
			// Stopped before raising, so the event fires once per hover period.
			hoverTimer.Stop();
			SelListEventArgs args = new SelListEventArgs();
			args.RowIndex = m_index;
			args.UserReference = m_userReference;
			OnMouseHover(args);
		}

		protected void tooltipHoverTimer_Tick(object sender, EventArgs e)
		{
			if (IsBlank || IsStatic || State == States.Disabled)
				return;

			// see if the mouse is hovering over a row item and show a tooltip if its not empty
			Point pt = PointToClient(Control.MousePosition);
			ShowToolTipAt(pt);
		}

		// clientpt is in coords of this SelListRow
		private void ShowToolTipAt(Point clientpt)
		{
			Rectangle clientRect = new Rectangle(0, 0, Size.Width, Size.Height);
			if (clientRect.Contains(clientpt.X, clientpt.Y))
			{
				if (ToolTipProvider != null)
				{
					// The delete button's tooltip wins over any column beneath it. Tooltips are
					// shown 20 px below the pointer so they do not cover it.
					if (HasDeleteButton && inDeleteButton(clientpt.X, clientpt.Y))
					{
						if (ToolTipProvider.GetToolTip(this) != DeleteButtonToolTip)
						{
							clientpt.Y += 20;
							ToolTipProvider.Show(DeleteButtonToolTip, this, clientpt);
						}
						return;
					}

					int x = 0;
					for (int i = 0; i < RowItems.Count; i++)
					{
						RowItem item = RowItems[i];
						// Columns are placed as OnPaint places them.
						int xcoord = x;
						if (item.Alignment == RowItem.Alignments.leftAlign)
							xcoord += item.Offset;
						else if (item.Alignment == RowItem.Alignments.rightAlign)
							xcoord = Width - item.Offset;

						int width;
						if (item.WidthProportion > 0)
							width = ((Width - FixedColumnsWidth) * item.WidthProportion) / 100;
						else
							width = item.Width;

						// Hits are half-open: a column from 5 to 55 covers X = 5 through 54. The
						// first column containing the point decides, even when its tooltip is
						// empty.
						if (clientpt.X >= xcoord && clientpt.X < xcoord + width)
						{
							if (item.ToolTip == "")
								break; // if tooltip for column is blank, skip it
							if (ToolTipProvider.GetToolTip(this) != item.ToolTip)
							{
								clientpt.Y += 20;
								ToolTipProvider.Show(item.ToolTip, this, clientpt);
							}
							break;
						}
						x = xcoord + width;
					}
				}
			}
		}

		private void SetRowItemToolTips()
		{
			int x = 0;
			Graphics gfx = CreateGraphics();
			for (int i = 0; i < RowItems.Count; i++)
			{
				RowItem item = RowItems[i];

				int width;
				if (item.WidthProportion > 0)
					width = ((Width - FixedColumnsWidth) * item.WidthProportion) / 100;
				else
					width = item.Width;

				// Only plain text items are measured. Text wider than its column gets its full
				// text as tooltip, otherwise the tooltip is cleared, so tooltips appear only for
				// truncated text.
				if (item.GetType() == typeof(RowItem))
				{
					// for each of the text row items, see if it's width is greater than the width
					// of this row item, and if it is, set this items' tooltip to it's value
					String s = item.Text;
					SizeF size = gfx.MeasureString(s, item.Font);
					if (size.Width > width)
						item.ToolTip = s;
					else
						item.ToolTip = "";
				}
				x += width;
			}
			gfx.Dispose();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// Keeps the delete button 1.5 widths from the new right edge.
			if (HasDeleteButton)
				m_deleteButtonLocation = new Point(Size.Width - (m_delButtonImages[(int)SelListRow.States.Normal].Width) - (m_delButtonImages[(int)SelListRow.States.Normal].Width / 2),
					(Height - m_delButtonImages[(int)SelListRow.States.Normal].Height) / 2);

			// set width of row item to be same as the width of the row
			if (RowItems.Count == 1)
			{
				if (HasDeleteButton)
					RowItems[0].Width = Width - RowItems[0].Offset - m_delButtonImages[(int)SelListRow.States.Normal].Width - 1;
				else
					RowItems[0].Width = Width;
			}
			else
			{
				for (int i = 0; i < RowItems.Count; i++)
				{
					// Proportional items take their percentage of the full row width here.
					if (RowItems[i].WidthProportion != 0)
						RowItems[i].Width = (RowItems[i].WidthProportion * Width) / 100;
				}
			}
			// Runs after the widths are updated, so truncation is measured against the new sizes.
			SetRowItemToolTips();
			base.OnSizeChanged(e);
		}
		#endregion

		#region event handling

		/// <summary>
		/// row event RaiseClickEvent
		/// </summary>
		private void OnMouseClick(SelListEventArgs e)
		{
			// Blank and static rows never raise their events; the mouse handlers already return
			// early for them as well.
			if (IsBlank || IsStatic)
				return;
			if (RowClicked != null)
				RowClicked(this, e);
		}
		/// <summary>
		/// row event Raise Right Click Event
		/// </summary>
		private void OnMouseRightClick(SelListEventArgs e)
		{
			if (IsBlank || IsStatic)
				return;
			if (RowRightClicked != null)
				RowRightClicked(this, e);
		}
		/// <summary>
		/// row event RaiseDoubleClickEvent
		/// </summary>
		private void OnMouseDoubleClick(SelListEventArgs e)
		{
			if (IsBlank || IsStatic)
				return;
			if (RowDoubleClicked != null)
				RowDoubleClicked(this, e);
		}
		/// <summary>
		/// row event RaiseHover Event
		/// </summary>
		private void OnMouseHover(SelListEventArgs e)
		{
			if (IsBlank || IsStatic)
				return;
			if (RowMouseHover != null)
				RowMouseHover(this, e);
		}
		/// row event OnDeleted Event
		private void OnDeleted(SelListEventArgs e)
		{
			// No blank or static check here; its only caller, OnMouseUp, returns early for such
			// rows.
			if (RowDeleted != null)
				RowDeleted(this, e);
		}

		#endregion
	}
}

/*
 * Hosts the native view's items in a WinForms form. The constructor builds the menu strip, top
 * panel, focus button, close handler, minimum size and copy-data handler in that order, through
 * virtual hooks that subclasses may override. Native rectangles are measured from below the menu
 * strip: moveControl, setWindowRect and OnResize add the menu height, while getWindowRect and
 * getControlRect subtract it. Painting of the top panel is paused and resumed through a nesting
 * counter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Corecsharp_nwfview;

internal unsafe partial class NWFMainForm : Form, ControlContainer
{
	protected TopPanel topPanel;

	protected NWFView* view;

	protected Control noFocusControl;

	/// <summary>
	/// Holds the nesting depth of suspendDrawing calls. A message goes to the top panel only on the
	/// first suspend and the matching last resume, so two suspends followed by one resume leave it
	/// paused.
	/// </summary>
	private int suspendDrawCounter;

	private NWFMenu menu;

	private ToolTip toolTip;

	public void suspendDrawing()
	{
		if (suspendDrawCounter == 0)
		{
			int wParam = topPanel.Handle.ToInt32();
			NativeHelpers.SendMessageW((HWND__*)wParam, 11u, 0u, 0);
		}
		suspendDrawCounter++;
	}

	public void resumeDrawing()
	{
		int num = suspendDrawCounter - 1;
		suspendDrawCounter = num;
		if (num == 0)
		{
			int wParam = topPanel.Handle.ToInt32();
			NativeHelpers.SendMessageW((HWND__*)wParam, 11u, 1u, 0);
			// Repaints once, after the last resume, covering whatever changed while painting was
			// paused.
			Refresh();
		}
	}

	public virtual void getWindowRect(tagRECT* bounds)
	{
		int windowMenuHeight = getWindowMenuHeight();
		bounds->top = 0;
		bounds->left = 0;
		// The height excludes the menu strip, so an 800x600 client area under a 24-pixel menu
		// reports right 800 and bottom 576.
		bounds->bottom = ClientSize.Height - windowMenuHeight;
		bounds->right = ClientSize.Width;
		GC.KeepAlive(this);
	}

	public virtual void setWindowRect(tagRECT* bounds)
	{
		int windowMenuHeight = getWindowMenuHeight();
		// Adds the menu height back as the inverse of getWindowRect: a 576-high rectangle with a
		// 24-pixel menu sets a 600-high client area.
		Size size = new Size(bounds->right - bounds->left, bounds->bottom - bounds->top + windowMenuHeight);
		ClientSize = size;
	}

	public virtual void addControl(Control control)
	{
		Controls.Add(control);
		// Index 0 is the top of the z-order, so each new control lands in front before the
		// group-box helper reorders the collection.
		Controls.SetChildIndex(control, 0);
		NativeHelpers.sendGroupBoxesToBack(Controls);
		GC.KeepAlive(this);
	}

	public virtual void removeControl(Control control)
	{
		Controls.Remove(control);
		GC.KeepAlive(this);
	}

	public virtual void moveControl(Control control, tagRECT* box)
	{
		int windowMenuHeight = getWindowMenuHeight();
		int top = box->top;
		int left = box->left;
		// The box is measured from below the menu, so top 10 with a 24-pixel menu places the
		// control at Top 34.
		control.SetBounds(left, top + windowMenuHeight, box->right - left, box->bottom - top);
		GC.KeepAlive(this);
	}

	public virtual void getControlRect(Control control, tagRECT* box)
	{
		int windowMenuHeight = getWindowMenuHeight();
		box->left = control.Left;
		box->right = control.Left + control.Width;
		// Subtracts the menu height as the inverse of moveControl.
		box->top = control.Top - windowMenuHeight;
		int num = control.Top - windowMenuHeight;
		box->bottom = control.Height + num;
		GC.KeepAlive(this);
	}

	public virtual Control.ControlCollection getControlCollection()
	{
		return Controls;
	}

	public void setTooltipText(Control control, string s)
	{
		ToolTip toolTip = this.toolTip;
		// Sets the text only when it differs; shutdownControl passes null here to drop an item's
		// tooltip.
		if (s != toolTip.GetToolTip(control))
		{
			this.toolTip.SetToolTip(control, s);
		}
		GC.KeepAlive(this);
	}

	public ToolTip getToolTipProvider()
	{
		return toolTip;
	}

	public void resetToolTipProvider()
	{
		ToolTip toolTip = this.toolTip;
		toolTip?.RemoveAll();
		GC.KeepAlive(this);
	}

	public NWFMenu getMenu()
	{
		return menu;
	}

	public TopPanel getTopPanel()
	{
		return topPanel;
	}

	public Control getNoFocusControl()
	{
		return noFocusControl;
	}

	/// <summary>
	/// Needs the menu from addWindowMenu, so a subclass that skips the menu must override this as
	/// well.
	/// </summary>
	protected virtual int getWindowMenuHeight()
	{
		int height = menu.getHeight();
		GC.KeepAlive(this);
		return height;
	}

	protected virtual void addWindowMenu()
	{
		menu = new NWFMenu(view);
		addControl(menu.getMenuStrip());
		GC.KeepAlive(this);
	}

	protected virtual void addTopPanel()
	{
		// Starts at the form's outer size; OnResize then fits the panel to the client area below
		// the menu.
		topPanel = new TopPanel(this)
		{
			Bounds = new Rectangle(0, getWindowMenuHeight(), Width, Height)
		};
		addControl(topPanel);
	}

	protected virtual void addNoFocusControl()
	{
		// A zero-size, transparent button with no tab stop; whenever the focus leaves it,
		// noFocusItemLeave turns TabStop off again.
		Button button = (Button)(noFocusControl = new Button());
		button.Width = 0;
		button.Height = 0;
		button.BackColor = Color.Transparent;
		addControl(button);
		button.TabIndex = 1000;
		button.TabStop = false;
		button.Leave += noFocusItemLeave;
		GC.KeepAlive(this);
	}

	protected virtual void getFullWindowRect(tagRECT* bounds)
	{
		if (WindowState == FormWindowState.Normal)
		{
			bounds->bottom = Bounds.Bottom;
			bounds->top = Bounds.Top;
			bounds->left = Bounds.Left;
			bounds->right = Bounds.Right;
		}
		else
		{
			// When maximized or minimized, the normal-state bounds are reported, which are the
			// bounds the window returns to when restored.
			bounds->bottom = RestoreBounds.Bottom;
			bounds->top = RestoreBounds.Top;
			bounds->left = RestoreBounds.Left;
			bounds->right = RestoreBounds.Right;
		}
		GC.KeepAlive(this);
	}

	protected virtual void noFocusItemLeave(object sender, EventArgs e)
	{
		noFocusControl.TabStop = false;
		GC.KeepAlive(this);
	}

	private void registerEventHandlers()
	{
		Closing += closing;
	}
}

internal unsafe partial class NWFMainForm
{
	public NWFMainForm(NWFView* view)
	{
		this.view = view;
		toolTip = new ToolTip();
		// The view is stored first because the menu takes it, and the menu comes before the top
		// panel, whose top is the menu height. These virtual calls run subclass overrides before
		// subclass constructor bodies run.
		addWindowMenu();
		if (menu != null)
		{
			menu.setMenuStrip(menu.getMenuStrip());
			MainMenuStrip = menu.getMenuStrip();
		}
		addTopPanel();
		addNoFocusControl();
		registerEventHandlers();
		setMinimumSize();
		copyDataHandler = new CopyDataHandler(Module1.getView(view));
	}

	private CopyDataHandler copyDataHandler;

	/// <summary>
	/// WM_COPYDATA (0x4A) from another instance goes to the copy-data handler, whose result is the
	/// message's result.
	/// </summary>
	protected override void WndProc(ref Message m)
	{
		if (m.Msg == 0x4A)
		{
			m.Result = (IntPtr)copyDataHandler.handleCopyData(ref m);
			return;
		}
		base.WndProc(ref m);
	}

	protected virtual void setMinimumSize()
	{
		MinimumSize = new Size(Module1.ConvertMeasurementForHighDpi(320), Module1.ConvertMeasurementForHighDpi(240));
	}

	protected virtual void closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Only notifies the view; e.Cancel is left untouched here.
		Module1.getView(view).closeRequested();
	}

	/// <summary>
	/// Every radio button keeps its tab stop, so Tab from one leaves its group through the helper.
	/// </summary>
	protected override bool ProcessTabKey(bool forward)
	{
		RadioButtonTabFocusHelper helper = new RadioButtonTabFocusHelper();
		// The group-skipping search runs only when a radio button is the active control;
		// otherwise, or when no target is found, default tab handling runs.
		Control next = helper.isRadioButton(ActiveControl) ? helper.getNextControlInTabOrderNotInGroup(this, ActiveControl, forward) : null;
		if (next == null)
			return base.ProcessTabKey(forward);
		next.Select();
		// A container, such as an edit item's frame, hands the focus on to its first control.
		next.SelectNextControl(null, forward, true, true, false);
		return true;
	}

	/// <summary>
	/// Keeps the top panel below the menu strip, filling the rest of the client area.
	/// </summary>
	protected override void OnResize(EventArgs e)
	{
		base.OnResize(e);
		if (topPanel != null)
		{
			int menuHeight = getWindowMenuHeight();
			topPanel.Bounds = new Rectangle(0, menuHeight, ClientSize.Width, ClientSize.Height - menuHeight);
		}
	}
}

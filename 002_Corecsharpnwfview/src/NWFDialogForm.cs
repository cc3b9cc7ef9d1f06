/*
 * A fixed-size dialog variant of the main form with no menu, taskbar entry, minimize or maximize
 * box, or minimum size; resizing makes the top panel fill the client area.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal class NWFDialogForm : NWFMainForm, ControlContainer
{
	public unsafe NWFDialogForm(NWFView* view)
		: base(view)
	{
		int num = 0;
		try
		{
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			KeyPreview = true;
			WindowState = FormWindowState.Normal;
			num = 1;
		}
		finally
		{
			if (num == 0)
			{
				Dispose(true);
			}
		}
	}

	protected override void addWindowMenu()
	{
	}

	/// <summary>
	/// This must return 0 because the menu is never created here, yet the base constructor asks for
	/// this height.
	/// </summary>
	protected override int getWindowMenuHeight()
	{
		return 0;
	}

	protected override void setMinimumSize()
	{
	}

	protected override void closing(object sender, CancelEventArgs e)
	{
	}

	protected override void OnResize(EventArgs e)
	{
		topPanel.Bounds = ClientRectangle;
		GC.KeepAlive(this);
	}
}

/*
 * Walks a form's tab order with GetNextControl. A control counts as a radio button only when its
 * exact type is RadioButton, and groups are compared by the string from the NWFRadioButtonItem
 * kept in its Tag. The main form uses the group-skipping search to move Tab out of a radio group.
 */
using System;
using System.Windows.Forms;
using Corecsharp_nwfview;

internal class RadioButtonTabFocusHelper
{
	public bool isRadioButton(Control control)
	{
		bool result = control != null && control.GetType() == typeof(RadioButton);
		GC.KeepAlive(this);
		return result;
	}

	public Control getNextControlInTabOrderNotInGroup(Form form, Control startControl, bool forwards)
	{
		Control nextControl = startControl;
		if (startControl != null)
		{
			do
			{
				nextControl = form.GetNextControl(nextControl, forwards);
				// Stops at the first focusable tab stop that is not a radio button, or at a radio
				// button of another group whatever its focus state; returns null when the tab
				// order runs out.
				if (nextControl != null && !isRadioButton(nextControl) && nextControl.CanFocus && nextControl.TabStop)
				{
					break;
				}
				if (isRadioButton(nextControl) && !areRadioButtonsInSameGroup(nextControl, startControl))
				{
					break;
				}
			}
			while (nextControl != null);
		}
		return nextControl;
	}

	public Control getNextControlInTabOrder(Form form, Control startControl, bool forwards)
	{
		Control nextControl = startControl;
		if (startControl != null)
		{
			do
			{
				nextControl = form.GetNextControl(nextControl, forwards);
			}
			while (nextControl != null && (!nextControl.CanFocus || !nextControl.TabStop));
		}
		return nextControl;
	}

	public Control getNextCheckedRadioButtonInGroup(Form form, Control startControl, bool forwards)
	{
		Control nextControl = startControl;
		if (startControl != null)
		{
			do
			{
				nextControl = form.GetNextControl(nextControl, forwards);
				if (!isRadioButton(nextControl))
				{
					// Returns null as soon as a non-radio or other-group control comes before a
					// checked button.
					return null;
				}
				if (!areRadioButtonsInSameGroup(nextControl, startControl))
				{
					return null;
				}
				if (((RadioButton)nextControl).Checked)
				{
					break;
				}
			}
			while (nextControl != null);
		}
		return nextControl;
	}

	private string getGroupFromRadioButton(Control control)
	{
		// The Tag must hold an NWFRadioButtonItem, or the cast throws.
		string group = ((NWFRadioButtonItem)((RadioButton)control).Tag).getGroup();
		GC.KeepAlive(this);
		return group;
	}

	private bool areRadioButtonsInSameGroup(Control control1, Control control2)
	{
		bool result = getGroupFromRadioButton(control1) == getGroupFromRadioButton(control2);
		GC.KeepAlive(this);
		return result;
	}
}

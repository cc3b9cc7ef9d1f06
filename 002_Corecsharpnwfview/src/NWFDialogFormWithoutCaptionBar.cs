/// <summary>
/// A dialog form that also drops the control box and caption text after base setup.
/// </summary>
internal class NWFDialogFormWithoutCaptionBar : NWFDialogForm, ControlContainer
{
	public unsafe NWFDialogFormWithoutCaptionBar(NWFView* view)
		: base(view)
	{
		int num = 0;
		try
		{
			base.ControlBox = false;
			Text = "";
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
}

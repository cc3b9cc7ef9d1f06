/*
 * A placeholder item with no template: every override does nothing or returns zero, and because
 * the template is null the base reports type -1, flags 0 and never a button.
 */
using System.Windows.Forms;

internal unsafe partial class NWFNullItem : NWFViewItem
{
	public override void initializeControl()
	{
	}

	public override void hide()
	{
	}

	public override void show()
	{
	}

	public override void getRect(tagRECT* box)
	{
	}

	public override void move(tagRECT* box)
	{
	}

	public override int measureHeight(int desiredLines)
	{
		return 0;
	}

	public override int measureWidth()
	{
		return 0;
	}

	public override void getTrueDimensions(tagRECT* dimensions)
	{
	}

	public override void setText(std.cp* text)
	{
	}

	public override Control getControl()
	{
		return new Control();
	}
}

internal unsafe partial class NWFNullItem
{
	public NWFNullItem(NWFView* view)
		: base(view, null)
	{
	}
}

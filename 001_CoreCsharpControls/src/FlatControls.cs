using System.Windows.Forms;

namespace CoreCsharpControls
{
	/// <summary>
	/// The text box of the view's edit fields.
	/// </summary>
	public class FlatTextBox : TextBox
	{
	}

	/// <summary>
	/// The tab control of the view's guidebook.
	/// </summary>
	public class FlatTabControl : TabControl
	{
	}
}

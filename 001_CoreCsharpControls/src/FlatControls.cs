using System.Windows.Forms;

namespace CoreCsharpControls
{
	/// <summary>
	/// The text box of the view's edit fields.
	/// </summary>
	public class FlatTextBox : TextBox
	{
		/// <summary>
		/// Mono counts these lines from 1; Windows, and the edit items, from 0.
		/// </summary>
		public override int GetLineFromCharIndex(int index)
		{
			return base.GetLineFromCharIndex(index) - (System.Type.GetType("Mono.Runtime") != null ? 1 : 0);
		}
	}

	/// <summary>
	/// The tab control of the view's guidebook.
	/// </summary>
	public class FlatTabControl : TabControl
	{
	}
}

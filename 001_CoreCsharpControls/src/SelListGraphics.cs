using System.Drawing;

namespace CoreCsharpControls
{
	/// <summary>
	/// The images a SelListBox gives its rows: row backgrounds and delete-button images for the
	/// normal, hover and clicked looks, unselected and selected.
	/// </summary>
	public class SelListGraphics
	{
		public Image NormalBackground { get; set; }
		public Image HoverBackground { get; set; }
		public Image ClickedBackground { get; set; }
		public Image SelectedNormalBackground { get; set; }
		public Image SelectedHoverBackground { get; set; }
		public Image SelectedClickedBackground { get; set; }
		public Image DelButtonNormal { get; set; }
		public Image DelButtonHover { get; set; }
		public Image DelButtonClicked { get; set; }
		public Image DelButtonSelectedNormal { get; set; }
		public Image DelButtonSelectedHover { get; set; }
		public Image DelButtonSelectedClicked { get; set; }
	}
}

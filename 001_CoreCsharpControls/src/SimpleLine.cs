/*
 * A thin WinForms control that draws one horizontal line across its full width, defaulting to a 1
 * px line in ControlDark inside a 120x2 area. Changing either LineColor or LineThickness
 * invalidates the control, so the next paint uses the new value.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CoreCsharpControls
{
	/// <summary>
	/// Summary description for SimpleLine.
	/// </summary>
	public class SimpleLine : System.Windows.Forms.Control
	{
		private System.ComponentModel.Container components;
		private Color mLineColor;
		private int mLineThickness;

		public SimpleLine()
		{
			InitializeComponent();
			mLineColor = SystemColors.ControlDark;
			mLineThickness = 1; 
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override Size DefaultSize{get{return new Size(120,2);}}

		protected override void OnPaint( PaintEventArgs pe )
		{
			// The pen is centred on y = thickness / 2, so the line fills roughly the top thickness
			// pixels: thickness 4 is drawn at y = 2, and thickness 1 at y = 0. Anything beyond
			// Height is clipped.
			using (Pen p = new Pen(mLineColor, mLineThickness))
			pe.Graphics.DrawLine( p, 0, mLineThickness/2,
				Width, mLineThickness/2);
		}

		[Browsable(true), Category("Line appearance")
			,Description("Specifies the color of the line.")]
		public Color LineColor
		{
			get { return mLineColor; }
			set 
			{ 
				mLineColor = value;
				Invalidate();
			}
		}

		[Browsable(true), Category("Line appearance")
		,Description("Specifies the width of the line.")]
		public int LineThickness
		{
			get { return mLineThickness; }
			set 
			{ 
				// The value is stored as given and applied at the next paint.
				mLineThickness = value; 
				Invalidate();
			}
		}
	}
}

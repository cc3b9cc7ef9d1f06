using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace CoreCsharpControls
{
	/// <summary>
	/// One column of a row: its text and how it is placed and drawn. The UseDefault* flags let the
	/// list box fill in its column offset, font and colours when the row is added.
	/// </summary>
	public class RowItem
	{
		public enum Alignments { leftAlign, rightAlign }

		private Font m_font;

		public RowItem()
		{
			Text = "";
			ToolTip = "";
			UseDefaultOffset = true;
			UseDefaultFont = true;
			UseDefaultColor = true;
		}

		public string Text { get; set; }
		// A column without a font of its own is drawn in the default control font.
		public Font Font { get { return m_font ?? Control.DefaultFont; } set { m_font = value; } }
		public int Offset { get; set; }
		public int Width { get; set; }
		public int WidthProportion { get; set; }
		public Alignments Alignment { get; set; }
		public Color NormalColor { get; set; }
		public Color SelectedColor { get; set; }
		public string ToolTip { get; set; }
		public bool UseDefaultOffset { get; set; }
		public bool UseDefaultFont { get; set; }
		public bool UseDefaultColor { get; set; }

		public override string ToString() { return Text; }
	}

	/// <summary>
	/// A column drawn as a button image that follows the row's state.
	/// </summary>
	public class ActionButtonItem : RowItem
	{
		public Image NormalImage { get; set; }
		public Image HoverImage { get; set; }
		public Image ClickedImage { get; set; }
		public bool VisibleOnlyOnHover { get; set; }
	}

	/// <summary>
	/// A column drawn as an image that follows the row's state.
	/// </summary>
	public class GraphicItem : RowItem
	{
		public Image NormalImage { get; set; }
		public Image HoverImage { get; set; }
		public Image ClickedImage { get; set; }
	}

	/// <summary>
	/// The columns of one row. A UserReference of -1 means the row has none; a row has a delete
	/// button unless it is turned off.
	/// </summary>
	public class RowItemArray : List<RowItem>
	{
		public RowItemArray() { UserReference = -1; HasDeleteButton = true; }

		public Object UserReference { get; set; }
		public bool HasDeleteButton { get; set; }
		public SelListRow.States InitialState { get; set; }
	}

	/// <summary>
	/// The rows of a SelListBox. Each row added is shown through InternalAddRow. Rows hold their
	/// position, so removing one rebuilds the list from the rows that remain.
	/// </summary>
	public class SelListObjectCollection
	{
		private SelListBox m_owner;
		private List<RowItemArray> m_rows = new List<RowItemArray>();

		public SelListObjectCollection(SelListBox owner) { m_owner = owner; }

		public int Count { get { return m_rows.Count; } }

		public RowItemArray this[int index] { get { return m_rows[index]; } }

		public int Add(RowItemArray row)
		{
			m_rows.Add(row);
			return m_owner.InternalAddRow(row);
		}

		public void Clear()
		{
			m_rows.Clear();
			m_owner.Clear();
		}

		public void RemoveAt(int index)
		{
			m_rows.RemoveAt(index);
			m_owner.Clear();
			foreach (RowItemArray row in m_rows)
				m_owner.InternalAddRow(row);
		}
	}
}

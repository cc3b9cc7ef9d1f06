using System;

namespace CoreCsharpControls
{
	/// <summary>
	/// Defines a type for a delegate to handle an event.
	/// </summary>
	public delegate void SelListEventHandler(object sender, SelListEventArgs e);

	/// <summary>
	/// This class defines the event arguments that the sender of the event is required to provide.  
	/// Notice that it derives from System.EventArgs.  
	/// </summary>
	public class SelListEventArgs : System.EventArgs
	{
		/// <summary>
		/// the row index of the source of the event
		/// </summary>
		public int RowIndex
		{
			// Index given to the row at construction and passed back unchanged with every event
			// that row raises.
			get; set;
		}
		/// <summary>
		/// a user specified reference which will be passed back to the user in this class
		/// </summary>
		public Object UserReference
		{
			// Same object the row holds in its own UserReference when the event is raised.
			get; set;
		}
	}
}

/*
 * Wraps a few user32 and kernel32 calls. SuspendRicheditEvents and ResumeRicheditEvents form a
 * pair around bulk edits of a rich edit control: the event mask returned by the first must be
 * passed to the second. The group-box helpers move group boxes behind their siblings in the
 * z-order.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static unsafe class NativeHelpers
{
	/// <summary>
	/// EM_GETEVENTMASK and EM_SETEVENTMASK are WM_USER (1024) plus 59 and 69.
	/// </summary>
	private const uint WM_SETREDRAW = 11;
	private const uint EM_GETEVENTMASK = 1083;
	private const uint EM_SETEVENTMASK = 1093;

	[DllImport("user32.dll", EntryPoint = "SendMessageW", SetLastError = true)]
	internal static extern int SendMessageW(HWND__* hWnd, uint msg, uint wParam, int lParam);

	[DllImport("user32.dll", EntryPoint = "InvalidateRect", SetLastError = true)]
	internal static extern int InvalidateRect(HWND__* hWnd, tagRECT* rect, int erase);

	[DllImport("user32.dll", EntryPoint = "FlashWindow", SetLastError = true)]
	internal static extern int FlashWindow(HWND__* hWnd, int invert);

	[DllImport("kernel32.dll", EntryPoint = "Sleep", SetLastError = true)]
	internal static extern void Sleep(uint milliseconds);

	internal static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam) {
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}

	// stops change notifications and redrawing; returns the previous event mask
	internal static int SuspendRicheditEvents(HWND__* hwnd) {
		int eventMask = SendMessageW(hwnd, EM_GETEVENTMASK, 0, 0);
		// A mask of 0 turns off all notifications, and wParam 0 to WM_SETREDRAW stops repainting
		// until redraw is turned back on.
		SendMessageW(hwnd, EM_SETEVENTMASK, 0, 0);
		SendMessageW(hwnd, WM_SETREDRAW, 0, 0);
		return eventMask;
	}

	internal static void ResumeRicheditEvents(HWND__* hwnd, int eventMask) {
		SendMessageW(hwnd, EM_SETEVENTMASK, 0, eventMask);
		SendMessageW(hwnd, WM_SETREDRAW, 1, 0);
		// A null rectangle invalidates the whole client area without erasing it, so the changes
		// made while suspended get painted.
		InvalidateRect(hwnd, null, 0);
	}

	internal static void sendGroupBoxesToBack(Control.ControlCollection controls) {
		foreach (Control control in controls) {
			GroupBox groupBox = control as GroupBox;
			if (groupBox != null) {
				// SendToBack places the group box behind its siblings, so controls laid over it
				// stay visible.
				groupBox.SendToBack();
			}
		}
	}

	/// <summary>
	/// Only direct members of the collection are visited; group boxes nested deeper are not moved.
	/// </summary>
	internal static void sendChildGroupBoxesToBack(Control.ControlCollection controls) {
		foreach (Control control in controls) {
			GroupBox groupBox = control as GroupBox;
			if (groupBox != null) {
				groupBox.SendToBack();
			}
		}
	}
}

// Stand-in for the native rich-text control ("paige"): keeps each registered window's content and
// flags and answers the messages the view sends it; it draws nothing.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal static unsafe partial class Module1
{
	internal class PaigeWindow
	{
		internal IntPtr viewWindow;
		internal int controlID;
		internal int flags;
		internal string content = "";
		internal int shutdowns;
	}

	internal static readonly Dictionary<IntPtr, PaigeWindow> paigeWindows = new Dictionary<IntPtr, PaigeWindow>();

	internal delegate int WindowProcedure(HWND__* hWnd, uint msg, uint wParam, int lParam);

	private static readonly WindowProcedure paigeProcedure = paigeWindowProcedure;

	// The win32 stand-in's SendMessageW hands every message to this procedure.
	[DllImport("user32.dll")]
	private static extern void SetWindowProcedure(WindowProcedure procedure);

	internal static void RegisterPaigeControlScreenItem(HWND__* viewWindow, HWND__* nativeWindow, int controlID)
	{
		SetWindowProcedure(paigeProcedure);
		paigeWindows[(IntPtr)nativeWindow] = new PaigeWindow { viewWindow = (IntPtr)viewWindow, controlID = controlID };
	}

	internal static void SetPaigeControlScreenItemProperties(HWND__* nativeWindow, int flags)
	{
		paigeWindow(nativeWindow).flags = flags;
	}

	internal static void SetPaigeControlScreenItemContent(HWND__* nativeWindow, std.cp* pml, bool isPrintPreview)
	{
		paigeWindow(nativeWindow).content = StringConverter.convert(pml);
	}

	// Nothing is drawn, so there is nothing to lay out again.
	internal static void DoPaigeControlPrintOptionsChanged(HWND__* nativeWindow)
	{
	}

	internal static void ShutdownPaigeControlScreenItem(int nativeWindow)
	{
		paigeWindow((HWND__*)nativeWindow).shutdowns++;
	}

	// There is no mouse selection here: a window's whole content counts as selected.
	internal static bool IsTextSelectedInPaigeControl(HWND__* nativeWindow)
	{
		return paigeWindow(nativeWindow).content.Length > 0;
	}

	/// <summary>
	/// The paige window's messages: 5144 hands it the view window, 5134 asks its text height (a line
	/// of the default font per content line), 11278 its lines, 769 (WM_COPY) copies to the clipboard.
	/// </summary>
	private static int paigeWindowProcedure(HWND__* hWnd, uint msg, uint wParam, int lParam)
	{
		PaigeWindow window = paigeWindow(hWnd);
		int lines = window.content.Length == 0 ? 0 : window.content.Split('\n').Length;
		switch (msg)
		{
		case 5144: window.viewWindow = (IntPtr)lParam; break;
		case 5134: return lines * Control.DefaultFont.Height;
		case 4016 + 7262: return lines;
		case 769: if (lines > 0) Clipboard.SetText(window.content); break;
		}
		return 0;
	}

	private static PaigeWindow paigeWindow(HWND__* nativeWindow)
	{
		PaigeWindow window;
		return paigeWindows.TryGetValue((IntPtr)nativeWindow, out window) ? window : new PaigeWindow();
	}
}

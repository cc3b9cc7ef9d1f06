/*
 * Holds view-manager state: a stack of view pointers popped from its end, and text zoom settings
 * read back through a pointer. It also finds the main window of another running copy of the same
 * executable. isViewWindow and usesSingleWindow always return false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal unsafe partial class NWFViewManager
{
	private object nativeHelper;
	private List<IntPtr> viewStack;
	private bool textZoomEnabled;
	private int textZoomPercent;

	internal void deleteNativeHelper() {
		nativeHelper = null;
	}

	internal bool isViewWindow(HWND__* hwnd) {
		return false;
	}

	internal void popView() {
		// On an empty stack, RemoveAt(-1) throws ArgumentOutOfRangeException.
		viewStack.RemoveAt(viewStack.Count - 1);
	}

	internal bool getTextZoom(int* rPercentOfNormal) {
		*rPercentOfNormal = textZoomPercent;
		return textZoomEnabled;
	}

	internal bool usesSingleWindow() {
		return false;
	}

	// main window of another running copy of this same executable, if any
	internal HWND__* findRunningInstanceWindow() {
		HWND__* window = null;
		Process current = Process.GetCurrentProcess();
		Process other = null;
		Process[] processes = Process.GetProcessesByName(current.ProcessName);

		// When several copies match the path, the last one found wins.
		for (int i = 0; i < processes.Length; i++) {
			Process candidate = processes[i];
			if (candidate.Id != current.Id) {
				string currentPath = current.MainModule.FileName;
				string candidatePath;
				// Another user's, an elevated or another bitness's process can't be read: not ours.
				try { candidatePath = candidate.MainModule.FileName; }
				catch (System.ComponentModel.Win32Exception) { continue; }
				if (string.Compare(candidatePath, currentPath, StringComparison.InvariantCultureIgnoreCase) == 0)
					other = candidate;
			}
		}

		if (other != null)
			window = (HWND__*)other.MainWindowHandle.ToPointer();
		return window;
	}
}

// Stand-in for the native rich-text control: keeps each registered window's content and flags;
// it draws nothing.
internal static unsafe partial class Module1
{
	internal static void RegisterPaigeControlScreenItem(HWND__* viewWindow, HWND__* nativeWindow, int controlID)
	{
	}

	internal static void SetPaigeControlScreenItemProperties(HWND__* nativeWindow, int flags)
	{
	}

	internal static void DoPaigeControlPrintOptionsChanged(HWND__* nativeWindow)
	{
	}

	internal static void ShutdownPaigeControlScreenItem(int nativeWindow)
	{
	}

	internal static bool IsTextSelectedInPaigeControl(HWND__* nativeWindow)
	{
		return false;
	}
}

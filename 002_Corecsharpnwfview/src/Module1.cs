using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The module's functions: native memory, the settings served from settings.txt beside the
/// program, and the calls the view makes to the engine and the native controls.
/// </summary>
internal static unsafe partial class Module1
{
	/// <summary>
	/// Flag bytes read as *(byte*); the settings block keeps the error colour as blue, green, red
	/// at +276, the colour resource the background ARGB at +8.
	/// </summary>
	internal static byte* useSystemWindowColor;
	internal static byte* showItemNameAsTooltip;
	internal static byte* baj;
	private static byte* settings;
	private static byte* colorResource;
	internal static ProgramFontAndColorChoices* fontAndColorChoices;

	static Module1()
	{
		Dictionary<string, string> values = new Dictionary<string, string>();
		string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");
		foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
		{
			int equals = line.IndexOf('=');
			if (equals > 0)
				values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
		}
		useSystemWindowColor = (byte*)@new(3u);
		showItemNameAsTooltip = useSystemWindowColor + 1;
		baj = useSystemWindowColor + 2;
		*useSystemWindowColor = (byte)(setting(values, "useSystemWindowColor", "0") == "1" ? 1 : 0);
		*showItemNameAsTooltip = (byte)(setting(values, "showItemNameAsTooltip", "0") == "1" ? 1 : 0);
		*baj = (byte)(setting(values, "baj", "0") == "1" ? 1 : 0);
		Color error = ColorTranslator.FromHtml(setting(values, "errorColor", "#FF0000"));
		settings = (byte*)@new(280u);
		settings[276] = error.B;
		settings[277] = error.G;
		settings[278] = error.R;
		colorResource = (byte*)@new(12u);
		*(int*)(colorResource + 8) = ColorTranslator.FromHtml(setting(values, "backgroundColor", "#FFFFFF")).ToArgb();
		fontAndColorChoices = (ProgramFontAndColorChoices*)@new((uint)sizeof(ProgramFontAndColorChoices));
		StringConverter.convert(setting(values, "fontName", "Microsoft Sans Serif"), &fontAndColorChoices->sysFontName);
	}

	private static string setting(Dictionary<string, string> values, string name, string fallback)
	{
		string value;
		return values.TryGetValue(name, out value) ? value : fallback;
	}

	internal static void* getSettings()
	{
		return settings;
	}

	internal static void* getColorResource()
	{
		return colorResource;
	}

	/// <summary>
	/// Zeroed native memory; free it with delete and the same size.
	/// </summary>
	internal static void* @new(uint size)
	{
		IntPtr memory = Marshal.AllocHGlobal((int)size);
		for (uint i = 0; i < size; i++)
			((byte*)memory)[i] = 0;
		return (void*)memory;
	}

	internal static void delete(void* memory, uint size)
	{
		if (memory != null)
			Marshal.FreeHGlobal((IntPtr)memory);
	}

	internal static SpellingChecker* constructor(SpellingChecker* checker)
	{
		*checker = new SpellingChecker();
		return checker;
	}

	/// <summary>
	/// Scales a measurement made for 96 dots per inch to the screen's DPI.
	/// </summary>
	internal static int ConvertMeasurementForHighDpi(int measurement)
	{
		using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
		{
			return (int)(measurement * graphics.DpiY / 96f);
		}
	}

	/// <summary>
	/// An NWFView* (or View*) is a GCHandle to the view, never dereferenced.
	/// </summary>
	internal static NWFView getView(NWFView* view)
	{
		return (NWFView)GCHandle.FromIntPtr((IntPtr)view).Target;
	}

	internal static HWND__* getViewWindow(View* view)
	{
		return ((View)GCHandle.FromIntPtr((IntPtr)view).Target).getWindow();
	}

	internal static void fireChange(NWFView* view)
	{
		getView(view).fireChange();
	}

	internal static void triggerDefaultButton(NWFView* view)
	{
		getView(view).triggerDefaultButton();
	}

	/// <summary>
	/// A popup menu's list of (id, text) pairs; releaseMenuItems frees it.
	/// </summary>
	internal static std.NativeMenuItemList* newMenuItems(List<KeyValuePair<int, string>> items)
	{
		std.NativeMenuItemList* list = (std.NativeMenuItemList*)@new((uint)sizeof(std.NativeMenuItemList));
		list->items = GCHandle.ToIntPtr(GCHandle.Alloc(items));
		return list;
	}

	/// <summary>
	/// Frees the popup menu's list; the list is a GCHandle to its (id, text) pairs.
	/// </summary>
	internal static void releaseMenuItems(std.NativeMenuItemList* menuItems)
	{
		if (menuItems == null)
			return;
		if (menuItems->items != IntPtr.Zero)
			GCHandle.FromIntPtr(menuItems->items).Free();
		delete(menuItems, (uint)sizeof(std.NativeMenuItemList));
	}
}

internal static unsafe class NWFViewGlobals
{
	// With no item in focus, the view's placeholder item (ids start at 1, so 0 finds it).
	internal static NWFViewItem getCurrentItem(NWFView* view)
	{
		return Module1.getView(view).getItemInFocus() ?? Module1.getView(view).findItemById(0);
	}

	internal static ProgramFontAndColorChoices* getProgramFontAndColorChoices()
	{
		return Module1.fontAndColorChoices;
	}
}

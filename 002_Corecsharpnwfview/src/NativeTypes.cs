using System;
using System.Runtime.InteropServices;

// Native records the view reads and writes through pointers.

namespace std
{
	/// <summary>
	/// Narrow native string, 24 bytes: the characters inline while capacity is below 16, else a
	/// heap pointer in the first word; size at offset 16, capacity at 20.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct cp
	{
		[FieldOffset(0)] public IntPtr heap;
		[FieldOffset(16)] public int cpSize;
		[FieldOffset(20)] public int capacity;
	}

	/// <summary>
	/// Guidebook topics as the engine hands them over: a GCHandle to an ArrayList of helpTopicType.
	/// </summary>
	internal struct NativeContentList
	{
		public IntPtr topics;
	}

	/// <summary>
	/// Entries of a popup menu: the handle of a managed list of (id, text) pairs.
	/// </summary>
	internal struct NativeMenuItemList
	{
		public IntPtr items;
	}
}

internal struct tagRECT
{
	public int left;
	public int top;
	public int right;
	public int bottom;
}

internal struct HWND__
{
}

internal struct FontBuilder
{
}

[StructLayout(LayoutKind.Explicit)]
internal struct Cell
{
	[FieldOffset(0)] public short column;
	[FieldOffset(2)] public short row;
}

internal unsafe struct tagCOPYDATASTRUCT
{
	public UIntPtr dwData;
	public uint cbData;
	public void* lpData;
}

internal struct ProgramFontAndColorChoices
{
	public std.cp sysFontName;
}

internal struct ScreenBehavior
{
}

internal struct GuidebookContentSource
{
}

/// <summary>
/// One screen field as the engine describes it.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 196)]
internal struct ScreenTemplateItem
{
	internal static class Flags
	{
		internal const int HINT = 0x2;
		internal const int TABSTOP = 0x4;
		internal const int DOTTED_UNDERLINE = 0x8;
	}

	[FieldOffset(0)] public int type;
	[FieldOffset(4)] public int flags;
	[FieldOffset(8)] public int left;
	[FieldOffset(12)] public int top;
	[FieldOffset(16)] public int right;
	[FieldOffset(20)] public std.cp name;
	[FieldOffset(44)] public int bottom;
	[FieldOffset(48)] public int entryType;
	[FieldOffset(52)] public int itemTypeFlags;
	[FieldOffset(56)] public int autoWHAdjust;
	[FieldOffset(60)] public int maxVerticalItemsToShow;
	[FieldOffset(64)] public int nMaxBarValue;
	[FieldOffset(68)] public int controlLineColor;
	[FieldOffset(72)] public int controlLineThickness;
	[FieldOffset(76)] public int controlDrawIconID;
	/// <summary>
	/// The button image: a PNG resource number or a PNG file's path.
	/// </summary>
	[FieldOffset(80)] public std.cp image;
	[FieldOffset(144)] public std.cp urlLink;
	[FieldOffset(172)] public std.cp toolTip;
}

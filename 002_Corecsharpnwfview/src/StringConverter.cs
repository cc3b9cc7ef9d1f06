using System;
using System.Runtime.InteropServices;
using System.Text;

public partial class StringConverter
{
	internal static unsafe string convert(std.cp* text)
	{
		byte* chars = text->capacity < 16 ? (byte*)text : (byte*)text->heap;
		return Encoding.UTF8.GetString(chars, text->cpSize);
	}

	/// <summary>
	/// Writes the string into the native string; a string of 16 bytes or more gets a heap buffer.
	/// </summary>
	internal static unsafe void convert(string value, std.cp* target)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
		byte* chars = (byte*)target;
		target->capacity = 15;
		if (bytes.Length >= 16)
		{
			target->heap = Marshal.AllocHGlobal(bytes.Length + 1);
			target->capacity = bytes.Length;
			chars = (byte*)target->heap;
		}
		Marshal.Copy(bytes, 0, (IntPtr)chars, bytes.Length);
		chars[bytes.Length] = 0;
		target->cpSize = bytes.Length;
	}
}

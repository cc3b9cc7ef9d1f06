using System.Drawing;

internal class ImageFetcher
{
	private static Color cachedBackgroundColor;

	public unsafe Image getImageFromPngFile(std.NativeString* pathToPng)
	{
		Image result = Image.FromFile(StringConverter.convert(pathToPng));
		return result;
	}

	/// <summary>
	/// The colour is computed once and cached in a static field, so every fetcher shares it; a
	/// colour equal to Color.Empty is recomputed on each call.
	/// </summary>
	public unsafe Color getBackgroundColorFromResource()
	{
		if (cachedBackgroundColor.IsEmpty)
		{
			if (*(byte*)NativeModule.useSystemWindowColor != 0)
			{
				cachedBackgroundColor = SystemColors.Window;
			}
			else
			{
				cachedBackgroundColor = Color.FromArgb(*(int*)((byte*)NativeModule.getColorResource() + 8));
			}
		}
		return cachedBackgroundColor;
	}
}

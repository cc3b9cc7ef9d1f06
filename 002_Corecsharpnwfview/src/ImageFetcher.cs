/*
 * Loads images from PNG files or embedded manifest resources, and supplies a background colour
 * that is chosen once and cached in a static field shared by all instances.
 */
using System.Drawing;

internal class ImageFetcher
{
	private static Color cachedBackgroundColor;

	public unsafe Image getImageFromPngFile(std.cp* pathToPng)
	{
		Image result = Image.FromFile(StringConverter.convert(pathToPng));
		return result;
	}

	/// <summary>
	/// PNG resources are embedded in the program by number, as png.NUMBER.
	/// </summary>
	public Image getImageFromPngResource(int resourceID)
	{
		return Image.FromStream(typeof(ImageFetcher).Assembly.GetManifestResourceStream("png." + resourceID));
	}

	public unsafe Color getBackgroundColorFromResource()
	{
		// The cache is Empty only before the first call, since FromArgb never yields Empty, even
		// for ARGB zero, so the choice is made once.
		if (cachedBackgroundColor.IsEmpty)
		{
			if (*(byte*)Module1.useSystemWindowColor != 0)
			{
				cachedBackgroundColor = SystemColors.Window;
			}
			else
			{
				cachedBackgroundColor = Color.FromArgb(*(int*)((byte*)Module1.getColorResource() + 8));
			}
		}
		return cachedBackgroundColor;
	}
}

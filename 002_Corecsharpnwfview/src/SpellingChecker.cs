/*
 * Holds spell-check defaults: option value 9 and a red underline color in Win32 COLORREF form.
 */
using System.Drawing;

internal struct SpellingChecker
{
	private int checkOptions;
	private int underlineColor;

	public SpellingChecker() {
		checkOptions = 9;
		underlineColor = ColorTranslator.ToWin32(Color.Red);
	}
}

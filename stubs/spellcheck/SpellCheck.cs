// Stand-in for the spelling engine behind the module's spelling functions.
using System.Windows.Forms;

internal static unsafe partial class Module1
{
	internal static void checkSpelling(SpellingChecker* checker, Control control)
	{
	}

	internal static void checkSpellingInteractively(SpellingChecker* checker, Control control)
	{
	}

	internal static void checkAsYouType(SpellingChecker* checker, Control control)
	{
	}

	internal static void rightClicked(SpellingChecker* checker, Control control, int x, int y)
	{
	}
}

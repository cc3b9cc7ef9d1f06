/*
 * A list item built, like its base NWFAddListItem, from a native view pointer and a screen
 * template item pointer. It also declares category offset and font fields.
 */
using System.Security.Permissions;
using System.Windows.Forms;

internal partial class NWFAllDocsListItem : NWFAddListItem
{
    private int categoryOffset;

    private string categoryFontName;

    private float categoryFontSize;

    private string categoryFontFace;

    private int categoryFontColor;
}

internal partial class NWFAllDocsListItem
{
    public unsafe NWFAllDocsListItem(NWFView* view, ScreenTemplateItem* sti)
        : base(view, sti)
    {
    }
}

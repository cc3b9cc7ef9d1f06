using System.Security.Permissions;
using System.Windows.Forms;

/// <summary>
/// List item that adds category offset and category font settings on top of NWFAddListItem.
/// </summary>
internal class NWFAllDocsListItem : NWFAddListItem
{
    private int categoryOffset;

    private string categoryFontName;

    private float categoryFontSize;

    private string categoryFontFace;

    private int categoryFontColor;
}

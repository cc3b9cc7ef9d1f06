/// <summary>
/// Holds one line of text and an integer state. ToString returns only the text, which list controls
/// show by default.
/// </summary>
internal class ChecklistLine
{
    public string text;

    public int lineState;

    public ChecklistLine(string text, int lineState)
    {
        this.text = text;
        this.lineState = lineState;
    }

    public override string ToString()
    {
        return text;
    }
}

/// <summary>
/// Holds the left, right, top and bottom edges of a rectangle as ints.
/// </summary>
internal struct NWFViewRect
{
    public int left;
    public int right;
    public int top;
    public int bottom;
};

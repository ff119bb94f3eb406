/// <summary>
/// An orientation enum with a single value, HORIZONTAL.
/// </summary>
public enum ORIENTATION
{
    HORIZONTAL
}

namespace Scully
{
    // Relative: the page width is a share of the window's width; Fixed: kept as it is.
    public enum PageWidthMode
    {
        Relative,
        Fixed
    }
}

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Whether a page change moved to the next page (Increase) or the previous one (Decrease).
    /// </summary>
    public enum PageChangedDirection
    {
        Increase,

        Decrease
    }
}

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// How the pages of a swipe table are laid out: side by side, or one above the other.
    /// </summary>
    public enum SwipeTableDirection
    {
        Horizontal,

        Vertical
    }
}

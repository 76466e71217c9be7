namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// What asked for a page step: the arrow buttons or a swipe (RewindOne), or a timed scroll of
    /// the control (SmoothScrollOne).
    /// </summary>
    public enum NavigationWayType
    {
        RewindOne,

        SmoothScrollOne
    }
}

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// A control that moves between pages by setting the page index directly; the screens that
    /// name it ask nothing more of it.
    /// </summary>
    public interface IChangeIndexNavigationControl
    {
    }
}

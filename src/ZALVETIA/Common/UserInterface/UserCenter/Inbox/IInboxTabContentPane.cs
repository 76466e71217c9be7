namespace ZALVETIA.Common.UserInterface.UserCenter.Inbox
{
    /// <summary>
    /// The inbox tab's content pane, which the inbox item handling strategies act on.
    /// </summary>
    public interface IInboxTabContentPane
    {
    }
}

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    /// The look an inbox control is drawn in. No caller names a style yet.
    /// </summary>
    public enum InboxUiControlViewStyle
    {
    }
}

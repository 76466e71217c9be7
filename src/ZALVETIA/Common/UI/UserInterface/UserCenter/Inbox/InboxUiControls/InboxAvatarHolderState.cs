namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    /// The look of an inbox item's avatar holder. No caller names a state yet.
    /// </summary>
    public enum InboxAvatarHolderState
    {
    }
}

namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile.UserEdit
{
    /// <summary>
    /// What the email info popup tells the user: that a confirmation email was sent, or that the
    /// address is confirmed.
    /// </summary>
    public enum EmailInfoPopupType
    {
        Sent,
        Confirmed
    }
}

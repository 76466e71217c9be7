namespace Slots.Common.Authentication.Flow
{
    public interface IPlatformLoginTracking
    {
        /// <summary>
        /// Records the login in the event stream: how the player signed in, this load's funnel and the link the
        /// app was opened with.
        /// </summary>
        void LoginTracking(AuthenticationState state, string funnelId, string linkType, string url);
    }
}

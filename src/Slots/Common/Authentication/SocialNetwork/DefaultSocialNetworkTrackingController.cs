namespace Slots.Common.Authentication.SocialNetwork
{
    /// <summary>
    /// The tracking controller of platforms without a social-network tracker of their own: it
    /// tracks nothing.
    /// </summary>
    public class DefaultSocialNetworkTrackingController : ISocialNetworkTrackingController
    {
    }
}

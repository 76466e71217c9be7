namespace Slots.Common.Authentication.SocialNetwork
{
    /// <summary>
    /// Tracks what the player does with the social network. The platform modules register one; no
    /// code in the parts calls it yet.
    /// </summary>
    public interface ISocialNetworkTrackingController
    {
    }
}

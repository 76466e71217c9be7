namespace Slots.Common.Authentication
{
    /// <summary>
    /// How the player and another user became friends, shown as a social badge on inbox items. No part names a
    /// type: the parts only pass it through the inbox controls' SetSocialBadgeState, whose controls are in no
    /// part.
    /// </summary>
    public enum FriendshipEstablishingType
    {
    }
}

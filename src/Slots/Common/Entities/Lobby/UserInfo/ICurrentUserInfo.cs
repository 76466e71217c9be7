namespace Slots.Common.Entities.Lobby.UserInfo
{
    /// <summary>
    /// The signed-in player, as the daily bonus screen is given it when shown. No part reads a member of it.
    /// </summary>
    public interface ICurrentUserInfo
    {
    }
}

namespace Slots.Common.Friends
{
    /// <summary>
    /// A friend of the player in the game, who can be sent gifts.
    /// </summary>
    public interface IGameFriend
    {
    }
}

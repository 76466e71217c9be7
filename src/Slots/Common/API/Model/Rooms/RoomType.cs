namespace Slots.Common.API.Model.Rooms
{
    /// <summary>
    /// Which of the lobby's views a room is shown in: the lobby itself, the high limit room or the golden room.
    /// </summary>
    public enum RoomType
    {
        Lobby,
        HighLimit,
        Golden,
    }
}

namespace Slots.Common.API.Model.Rooms
{
    /// <summary>
    /// The lobby's rooms; a room's value is the room id that the games info gives each game.
    /// </summary>
    public enum RoomName
    {
        Lobby = 1,
        HighLimit = 2,
        GoldenRoom = 3,
    }
}

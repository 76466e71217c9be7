/*
 * Event message carrying a room name, fixed at construction.
 */
using Slots.Common.API.Model.Rooms;

namespace ZALVETIA.Common.Model.Events
{
    public class RoomChangedEvent
    {
        public RoomName RoomName { get; }

        public RoomChangedEvent(RoomName roomName) =>
            RoomName = roomName;
    }
}

using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.SlotCommon.Slot49
{
    /// <summary>
    /// Published by the cheat area: the cheat the next spin request sends.
    /// </summary>
    public class CheatEvent
    {
        public ApiRequest.Cheat Cheat { get; set; }
    }
}

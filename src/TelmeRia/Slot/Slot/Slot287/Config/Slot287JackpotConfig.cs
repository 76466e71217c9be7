using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot204.Jackpot;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// The state each jackpot icon of slot 287 shows, by icon id.
    /// </summary>
    public class Slot287JackpotConfig : ISlot204JackpotIconStates
    {
        public Dictionary<int, int> JackpotIconStates { get; set; } = new Dictionary<int, int>();

        IReadOnlyDictionary<int, int> ISlot204JackpotIconStates.JackpotIconStates => JackpotIconStates;
    }
}

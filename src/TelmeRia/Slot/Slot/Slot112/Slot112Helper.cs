using System.Collections.Generic;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot112
{
    /// <summary>
    /// Tells a spin that brings Slot112's progressive mini game: its mini-game id is one of those the progress
    /// bonus runs (14 silver, 15 gold, as Slot112ProgressBonus takes them).
    /// </summary>
    internal static class Slot112Helper
    {
        private static readonly List<int> ProgressiveMiniGameIds = new List<int> { 14, 15 };

        public static bool IsResponseContainsProgressiveMiniGame(SpinResponse response)
        {
            return ProgressiveMiniGameIds.Contains(response.miniGameId);
        }

        public static bool IsSpinResultContainsProgressiveMiniGame(SpinResult spinResult)
        {
            return ProgressiveMiniGameIds.Contains(spinResult.minigameId);
        }
    }
}

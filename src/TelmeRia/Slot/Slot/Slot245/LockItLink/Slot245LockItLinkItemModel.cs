/*
 * Pairs one jackpot with a multiplier for a lock-it-link prize; TotalWin is recomputed on each
 * read, e.g. a win amount of 500 with multiplier 3 gives 1500.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot245.LockItLink
{
    public class Slot245LockItLinkItemModel
    {
        public IJackpotItem JackpotItem { get; }
        public int JackpotId => JackpotItem.Id;
        public MultiplierItem JackpotMultiplier { get; }
        public long TotalWin => JackpotItem.WinAmount * JackpotMultiplier.Multiplier;

        public Slot245LockItLinkItemModel(IJackpotItem item, MultiplierItem jackpotMultiplier)
        {
            JackpotItem = item;
            JackpotMultiplier = jackpotMultiplier;
        }
    }
}

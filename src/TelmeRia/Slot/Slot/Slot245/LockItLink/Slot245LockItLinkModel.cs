/*
 * Holds one lock-it-link round: the prize pool used for the decorative slots and the single prize
 * that was won.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot245.LockItLink
{
    public class Slot245LockItLinkModel
    {
        public IList<Slot245LockItLinkItemModel> Prizes { get; }
        public Slot245LockItLinkItemModel WonPrize { get; }

        public Slot245LockItLinkModel(IList<Slot245LockItLinkItemModel> prizes, Slot245LockItLinkItemModel wonPrize)
        {
            Prizes = prizes;
            WonPrize = wonPrize;
        }

        /// <summary>
        /// Empty has no prizes, and its won item wraps JackpotItem.Empty with a multiplier whose Id
        /// and Multiplier are both -1.
        /// </summary>
        public static readonly Slot245LockItLinkModel Empty = new Slot245LockItLinkModel(
            new List<Slot245LockItLinkItemModel>(),
            new Slot245LockItLinkItemModel(JackpotItem.Empty, new MultiplierItem { Id = -1, Multiplier = -1 })
        );
    }
}

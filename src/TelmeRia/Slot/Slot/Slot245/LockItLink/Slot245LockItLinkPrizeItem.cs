/*
 * Wraps one prize node of the lock-it-link control and sets what it shows by posting a state
 * machine event.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot245.LockItLink
{
    public class Slot245LockItLinkPrizeItem
    {
        private readonly ControlNode _node;

        public int ItemIndex { get; }

        public Slot245LockItLinkPrizeItem(ControlNode node, int index)
        {
            _node = node;
            ItemIndex = index;
        }

        public void SetData(int jackpotId, int jackpotMultiplier)
        {
            // The event name is built from both values, e.g. jackpot 2 with multiplier 5 posts
            // result_2_x5.
            _node.PostStateMachineEvent($"result_{jackpotId}_x{jackpotMultiplier}");
        }
    }
}

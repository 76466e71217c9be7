/*
 * Builds actions that set the footer total win to a running total. The total is fixed when each
 * action is built, not when it runs.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot253.Footer;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    public class Slot269RespinWinStorageController
    {
        private readonly ITotalWinController _footer;

        private long _winAmount;
        private readonly Queue<long> _winQueue = new Queue<long>();

        public Slot269RespinWinStorageController(ITotalWinController footer)
        {
            _footer = footer;
        }

        public void ResetWin(long defaultValue = 0)
        {
            _winAmount = defaultValue;
            _winQueue.Clear();
        }

        public AbstractIntervalAction GetUpdateAction(long newAmount)
        {
            // Totals are queued in build order and dequeued as each action runs. After ResetWin(),
            // building actions for 100 and 50 queues 100 and 150, and running them in order shows
            // 100 then 150.
            _winAmount += newAmount;
            _winQueue.Enqueue(_winAmount);

            return new FuncIntervalAction(() => _footer.SetTotalWin(_winQueue.Dequeue()), true);
        }
    }
}

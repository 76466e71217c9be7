/*
 * Queues jackpot text updates and applies them together: AddAction captures only the final prize,
 * and ProcessActions writes each queued prize as comma-separated text, in order, then empties the
 * queue.
 */
using System;
using System.Collections.Generic;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot166.Jackpot
{
    public class NoAnimationStrategy : IAnimationStrategy
    {
        private readonly List<Action> _actions = new();

        public void AddAction(Slot166JackpotItem jackpotItem, long currentPrize, long prize)
        {
            Action action = () => { jackpotItem.SetText(prize.ToCommaSeparatedString()); };
            _actions.Add(action);
        }

        public void ProcessActions()
        {
            _actions.ForEach(action => { action.Invoke(); });
            _actions.Clear();
        }
        
        public void Deinitialize()
        {
        }
    }
}

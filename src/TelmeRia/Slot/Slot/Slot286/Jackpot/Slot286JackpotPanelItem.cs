/*
 * Drives one jackpot's on-screen counter. The constructor hides the template text node and builds
 * a digit line under symbol_holder. Subscribe hooks the item's amount-change and win events and
 * initializes the line with the current amount. On an amount change, the counter either steps
 * through the amounts one at a time or jumps straight to the new value. On a win, it jumps to the
 * amount and posts the "anim" state event.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Scene.V3;
using Slots.Common.ShiftedCounter;
using BitmapTextNode = Monosyne.Scene.V3.BitmapTextNode;

namespace TelmeRia.Slot.Slot.Slot286.Jackpot
{
    public class Slot286JackpotPanelItem : IJackpotItemListener
    {
        private readonly LineCells _countingLine;
        private readonly IFramePulse _framePulse;
        private readonly bool _isAnim;
        private readonly int _countingDelta;
        private readonly IJackpotItem _item;
        private readonly ISlot286JackpotCounterProvider _counterProvider;
        private readonly ContainerNode _view;
        private AbstractIntervalAction _action;
        /// <summary>
        /// The last amount shown or scheduled for display; on the animated path it advances by one
        /// with each completed shift.
        /// </summary>
        private long _prevAmount;

        public Slot286JackpotPanelItem(IJackpotItem item,
            ContainerNode view,
            IFramePulse framePulse,
            ISlot286JackpotCounterProvider counterProvider,
            bool isAnim,
            int countingDelta
        )
        {
            _item = item;
            _view = view;
            _framePulse = framePulse;
            _counterProvider = counterProvider;
            _isAnim = isAnim;
            _countingDelta = countingDelta;

            var symbolHolder = _view.FindById<BitmapTextNode>("symbol_txt");
            symbolHolder.Visible = false;
            var counterHolder = _view.FindById<ContainerNode>("symbol_holder");
            _countingLine = _counterProvider.BuildCountingLine(symbolHolder, counterHolder);
        }

        public void Subscribe()
        {
            _item.WinAmountChanged += ItemOnWinAmountChanged;
            _item.Won += Win;

            _prevAmount = _item.WinAmount;
            _countingLine.Initialize(_item.WinAmount);
        }

        public void Unsubscribe()
        {
            _item.WinAmountChanged -= ItemOnWinAmountChanged;
            _item.Won -= Win;
            _action?.End();
        }

        public void WinAnim()
        {
            _view.PostStateMachineEvent("anim");
        }

        public void Default()
        {
            _view.PostStateMachineEvent("default");
        }

        private void Win(IJackpotItem obj)
        {
            // Ends any running counter action first, so the previous shift does not keep running
            // alongside the new one.
            _action?.End();
            _prevAmount = _item.WinAmount;
            _action = _countingLine.GetShiftAction(_item.WinAmount);
            _framePulse.StartActionAsync(_action);
            WinAnim();
        }

        private void ItemOnWinAmountChanged(long value)
        {
            _action?.End();
            // Caps the animated run at countingDelta steps. For example, with prev 1000, delta 300
            // and a new amount of 1500, prev becomes 1200, so count is 301 and the shifts start at
            // 1200 and rise toward 1500.
            if (_item.WinAmount - _prevAmount > _countingDelta)
            {
                _prevAmount = _item.WinAmount - _countingDelta;
            }

            // If the amount dropped below prev, prev snaps down to it, which gives a count of 1.
            if (_item.WinAmount < _prevAmount)
            {
                _prevAmount = _item.WinAmount;
            }

            if (_isAnim)
            {
                var count = (int) (_item.WinAmount - _prevAmount) + 1;
                // The factory reads _prevAmount at the time it is called, and Done increments it
                // afterward, so the repeats can walk through consecutive amounts.
                var action = new MultipleFactoredLazyAction(() => _countingLine.GetShiftAction(_prevAmount));
                action.Done += () => _prevAmount++;
                _action = new RepeatInterval(action, count);
            }
            else
            {
                _prevAmount = _item.WinAmount;
                _action = _countingLine.GetShiftAction(_item.WinAmount);
            }

            _framePulse.StartActionAsync(_action);
        }
    }
}

/*
 * Binds one jackpot entry to its panel node. Subscribe hooks the item's amount changes and writes
 * comma-separated text; Unsubscribe detaches it. Wins play the "anim" state, either as an
 * awaitable task or as an interval action.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.Jackpot;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221.Jackpot
{
    using Monosyne.Ext;

    public class Slot221JackpotPanelItem : IJackpotItemListener
    {
        private readonly ControlNode _view;
        private readonly AbstractTextRendererNode _text;

        private readonly IJackpotItem _item;

        public int JackpotId => _item.Id;

        public Slot221JackpotPanelItem(IJackpotItem item, ControlNode view, AbstractTextRendererNode text)
        {
            _item = item;
            _view = view;
            _text = text;
        }

        public void Subscribe()
        {
            _item.WinAmountChanged += OnWinAmountChanged;
            // An immediate refresh so the text is correct before the first change event arrives.
            OnWinAmountChanged(_item.WinAmount);
        }

        private void OnWinAmountChanged(long winAmount)
        {
            _text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        public Task ShowWinAsync(CancellationToken token = default)
        {
            return _view.PostStateMachineEventAsync("anim", token);
        }

        /// <summary>
        /// Returns an action instead of a task, so callers can place the win animation inside
        /// action sequences.
        /// </summary>
        public AbstractIntervalAction GetWinAction()
        {
            return _view.PostStateMachineEventAndWait("anim");
        }

        public void Unsubscribe()
        {
            _item.WinAmountChanged -= OnWinAmountChanged;
        }
    }
}

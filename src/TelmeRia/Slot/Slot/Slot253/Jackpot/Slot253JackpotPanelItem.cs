/*
 * Binds one jackpot item to its panel view. The text shows the item's win amount with comma
 * separators. Idle, win and default events on the view's state machine drive its animation.
 * Changes are followed only between Subscribe and Unsubscribe.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Actions.Interval;
using Monosyne.Actions;
using TelmeRia.Shared.Slot.Components.Jackpot;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253JackpotPanelItem : IJackpotItemListener
    {
        private readonly ControlNode _view;
        private readonly AbstractTextRendererNode _text;
        private readonly IJackpotItem _item;
        public int JackpotId => _item.Id;

        public Slot253JackpotPanelItem(IJackpotItem item, ControlNode view, AbstractTextRendererNode text)
        {
            _item = item;
            _view = view;
            _text = text;
        }

        public void Subscribe()
        {
            _item.WinAmountChanged += OnWinAmountChanged;
            // Sets the text right away so the view does not wait for the first change event.
            UpdateWinAmount(_item.WinAmount);
        }

        public void OnWinAmountChanged(long winAmount)
        {
            // Reads the amount from the item and ignores the argument.
            UpdateWinAmount(_item.WinAmount);
        }

        public void UpdateWinAmount(long winAmount)
        {
            _text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        public void StartIdleAnimation()
        {
            _view.PostStateMachineEvent("idle");
        }

        public AbstractIntervalAction GetWinAction()
        {
            // Returned as an action so callers can put the win animation into a sequence, as the
            // win animation provider does.
            return _view.PostStateMachineEventAndWait("win");
        }

        public void StopAnimation()
        {
            _view.PostStateMachineEvent("default");
        }

        public void Unsubscribe()
        {
            _item.WinAmountChanged -= OnWinAmountChanged;
        }
    }
}

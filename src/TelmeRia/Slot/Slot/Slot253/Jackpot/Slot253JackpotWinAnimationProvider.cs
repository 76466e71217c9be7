/*
 * Builds the jackpot win sequence from the last-jackpot record: the panel item's win animation, a
 * configured delay, then the respin controller's animations for that id. With no record it returns
 * a zero-length action, so callers can always add the result to a sequence. StopAnimations puts
 * every panel item back to its default state.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Monosyne.Actions;
using TelmeRia.Shared.Slot.Components.Jackpot;

namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public class Slot253JackpotWinAnimationProvider
    {
        private readonly Slot253Config _config;
        private readonly ILastJackpotWonProvider _lastJackpot;
        private readonly ISlot253RespinController _controller;
        private readonly IJackpotPanel<Slot253JackpotPanelItem> _panel;
        public Slot253JackpotWinAnimationProvider(IJackpotPanel<Slot253JackpotPanelItem> panel, ISlot253RespinController controller, ILastJackpotWonProvider lastJackpot, Slot253Config config)
        {
            _panel = panel;
            _config = config;
            _controller = controller;
            _lastJackpot = lastJackpot;
        }

        public void StopAnimations()
        {
            foreach (var item in _panel.Items)
            {
                item.StopAnimation();
            }
        }

        public AbstractIntervalAction GetWinAnimation()
        {
            // Exist only checks for a positive win amount, so a record with a zero amount gives
            // the empty action.
            if (_lastJackpot.Exist)
            {
                var id = _lastJackpot.Id;
                var winAction = _panel[id].GetWinAction();
                var popupAction = _controller.GetWinAnimations(id);
                return new SequenceInterval(winAction, new EmptyIntervalAction(_config.JackpotsWinDelay), popupAction);
            }
            return new EmptyIntervalAction(0);
        }
    }
}

/*
 * Chooses the tooltip's show and hide animations each time they are requested, according to
 * whether the denomination panel reports the mega jackpot as active. When it is inactive, the
 * tooltip node's "show_without_mega" or "hide_without_mega" animation is used. Otherwise the
 * base's animation is used; this class constructs the base with the "show" and "hide" names.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.CheatArea;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot125.Jackpot
{
    internal class Slot125InfoTooltip : InfoTooltip
    {
        private readonly Slot125DenominationPanelComponent _denominationPanel;

        public Slot125InfoTooltip(Game game, GameComponent button, GameComponent scene, AbstractCheatArea cheatArea, Slot125DenominationPanelComponent denominationPanel) : base(game, button, scene, cheatArea, "show", "hide")
        {
            _denominationPanel = denominationPanel;
        }

        protected override AbstractIntervalAction GetTooltipShowAction()
        {
            if (!_denominationPanel.IsMegaJackpotActive())
            {
                return _tooltip.GetAnimation("show_without_mega");
            }

            return base.GetTooltipShowAction();
        }

        protected override AbstractIntervalAction GetTooltipHideAction()
        {
            if (!_denominationPanel.IsMegaJackpotActive())
            {
                return _tooltip.GetAnimation("hide_without_mega");
            }

            return base.GetTooltipHideAction();
        }
    }
}

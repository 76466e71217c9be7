/*
 * Sets up this slot's jackpot tooltip. It builds a Slot137InfoTooltip, which hides itself on a
 * timer, and allows showing on start only outside free spins and respins. After base
 * initialization it writes a dollar amount into the tooltip's text node.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Slot.Common.Denomination;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    internal class Slot137JackpotTooltipComponent : Slot137BaseJackpotTooltipComponent
    {
        protected readonly IDenominationHelper _denominationHelper;

        /// <summary>
        /// The tooltip shows on start only when the current response has neither free spins nor
        /// respins.
        /// </summary>
        protected override bool ShowOnStartCondition =>
            GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0
            && GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0;

        /// <summary>
        /// Both base arguments are passed as null.
        /// </summary>
        public Slot137JackpotTooltipComponent(IDenominationHelper denominationHelper) : base(null, null)
        {
            _denominationHelper = denominationHelper;
        }

        public override void Initialize()
        {
            base.Initialize();

            // The tooltip node is located by a search of the slot scene for TooltipId.
            var tooltip = MachineEnvironment.SlotScene.BfSearch<AbstractNode>(TooltipId);

            SetTooltipDenomination(tooltip);
        }

        protected override InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
        {
            return new Slot137InfoTooltip(
                MachineEnvironment.Game,
                button,
                tooltip,
                MachineEnvironment.CheatArea);
        }

        protected virtual void SetTooltipDenomination(AbstractNode tooltip)
        {
            var lastDenomination =
                MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetLastDenomination();
            // The shown amount is the bet value at the start response's last denomination times
            // the line count. For example, 5 with 20 lines gives 100, written after a dollar sign.
            var denominationBet = MachineEnvironment.BetManager.GetBetValue(lastDenomination)
                * MachineEnvironment.BetManager.LinesCount;
            tooltip.FindById<BitmapTextNode>("tooltip_txt").TextRenderer.Text =
                "$" + denominationBet.ToCommaSeparatedString();
        }
    }
}

/*
 * Changes the auto-spin animation component so the footer's max-bet flag depends on whether free
 * spins are running.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.EventArgs;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270SpinGameLogicComponentListener : AutoSpinAnimationComponent
    {
        private readonly IConditionProvider _conditionProvider;

        /// <summary>
        /// The named condition is fetched and evaluated on every read, so the result always
        /// reflects the current game state.
        /// </summary>
        private bool IsInFreeSpins => _conditionProvider.GetCondition<ICondition>("IsFreeSpins").IsSatisfied();

        /// <summary>
        /// Reports max bet as pressed whenever the IsFreeSpins condition is not satisfied, so
        /// during free spins it is false.
        /// </summary>
        protected override bool GetIsMaxBetPressed => !IsInFreeSpins;

        public Slot270SpinGameLogicComponentListener(FooterComponent footerComponent, IConditionProvider conditionProvider)
            : base(footerComponent)
        {
            _conditionProvider = conditionProvider;
        }
    }
}

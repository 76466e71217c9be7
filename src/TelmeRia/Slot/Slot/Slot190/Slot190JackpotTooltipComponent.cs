/*
 * Jackpot tooltip that also stays hidden at start when the restored game is in a bonus. The bonus
 * flag is read once, in Initialize, from the start-game spin response.
 */
namespace TelmeRia.Slot.Slot.Slot190
{
    using TelmeRia.Slot.Slot.Slot137.Jackpot;

    internal class Slot190JackpotTooltipComponent : Slot137BaseJackpotTooltipComponent
    {
        private bool _isBonus;

        public Slot190JackpotTooltipComponent()
            : base(null, null)
        {
        }

        protected override bool ShowOnStartCondition => base.ShowOnStartCondition && !this._isBonus;

        public override void Initialize()
        {
            base.Initialize();
            this._isBonus = this.MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.IsBonus;
        }
    }
}

/*
 * Before the base bonus start, plays the multiplier change when the bonus follows free spins, and
 * waits for it to finish. Restored bonuses skip the change.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot211
{
    class Slot211StartBonusComponent : Components.ProgressiveStateMachineStartBonusComponent
    {

        private readonly Slot211MultiplierFeatureComponent _multiplierFeatureComponent;
        
        public Slot211StartBonusComponent(Slot211MultiplierFeatureComponent multiplierFeatureComponent) : base(true)
        {
            _multiplierFeatureComponent = multiplierFeatureComponent;
        }

        protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            if (!isRestored && _multiplierFeatureComponent.IsStartBonusAfterFreeSpins)
                await _multiplierFeatureComponent.ChangeMultiplierAsync();
            await base.StartBonusAsync(isRestored, bonusId);
        }
    }
}

/*
 * Extends Slot203Builder for Slot234BuilderModule. After the base registration it removes the info
 * tooltip, the Slot203 jackpot tooltip and the progressive jackpot panel component. It then places
 * the additional free-spins background after Slot141WelcomeSoundComponent.
 */
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot141;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot234Builder : Slot203Builder<Slot234BuilderModule>
    {
        public Slot234Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<Shared.Slot.Components.InfoTooltip.InfoTooltipComponent>()
                .RemoveComponent<Slot.Slot.Slot203.Slot203JackpotTooltipComponent>()
                .RemoveComponent<Slot.Slot.Slot234.Progressive.Slot203JackpotPanelProgressiveComponent>()
                .InsertAfter<SlotCommon.AdditionalFreeSpinsBgComponent, Slot141WelcomeSoundComponent>();
        }
    }
}

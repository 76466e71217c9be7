/*
 * Configures the component set for Slot235 by editing the list that the base builder leaves in
 * Bootstrapper. AddComponentsInternal lets the base run first, then takes out two activator
 * components, then appends the slot's own components in one chain. Every edit acts on the shared
 * Bootstrapper, so the base call has to come before all of them.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot188;
using TelmeRia.Slot.Slot.Slot214.Switcher;
using TelmeRia.Slot.Slot.Slot235;
using TelmeRia.Slot.Slot.Slot235.Animations;
using TelmeRia.Slot.Slot.Slot235.Characters;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot235Builder : DynamicGameStateMachineIocBuilder<Slot235BuilderModule>
    {
        public Slot235Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Removal follows the base call because it can only act on components already in
            // Bootstrapper.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>();

            // These are appended in the listed order, and the set mixes this slot's types with
            // types from the Slot188 and Slot214 namespaces.
            Bootstrapper
                .AddComponent<LandedIconComponent>()
                .AddComponent<Slot188WildReelComponent>()
                .AddComponent<Slot235WildReelComponent>()
                .AddComponent<Slot235MultipliersComponent>()
                .AddComponent<Slot235LandedIconsComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<Slot235ReelCharactersComponent>()
                .AddComponent<Slot235StartSlotPopupComponent>()
                .AddComponent<Slot235StageBackgroundComponent>()
                .AddComponent<Slot235InfoPanelComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<Slot235MonsterComponent>()
                .AddComponent<Slot235SoundComponent>()
                .AddComponent<Slot214EventSender>();
        }
    }
}

/*
 * Builds the Slot236 component set through a generic builder that takes the module type as a
 * parameter, so Slot236Builder and Slot243Builder share the same steps with different modules.
 * AddComponentsInternal runs the base first and removes two activators. It then appends the slot's
 * components and adjusts the order around MegaWinComponent.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using TelmeRia.Slot.Slot.Slot236.Bonus;
using TelmeRia.Slot.Slot.Slot236;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Fixes the module to Slot236BuilderModule, and the constructor only forwards the
    /// bootstrapper.
    /// </summary>
    public class Slot236Builder : Slot236Builder<Slot236BuilderModule>
    {
        public Slot236Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// TModule must derive from DynamicGameStateMachineBuilderModule and have a parameterless
    /// constructor.
    /// </summary>
    public class Slot236Builder<TModule> : DynamicGameStateMachineIocBuilder<TModule>
        where TModule : Shared.BootstrapperModules.DynamicGameStateMachineBuilderModule, new()
    {
        public Slot236Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>();

            Bootstrapper
                .AddComponent<StartSlotPopupComponent>()
                .AddComponent<Slot221JackpotTooltipComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<Slot236InGameProcessorFactory>()
                .AddComponent<TotalWinAnimationComponentNew>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<Slot236CustomFreeSpinCounterComponent>();

            // MoveAfter anchors on Slot236RandomWildComponent, which the InsertBefore just ahead
            // of it places in front of MegaWinComponent, so the insert has to come first in this
            // chain.
            Bootstrapper
                .InsertBefore<Slot236RandomWildComponent, MegaWinComponent>()
                .MoveAfter<FooterEventSenderComponent, Slot236RandomWildComponent>();
        }
    }
}

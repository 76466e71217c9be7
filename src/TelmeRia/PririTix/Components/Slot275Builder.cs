/*
 * Builds the component list for a dynamic state-machine slot. The base fills the bootstrapper and
 * two shared components are removed. Jackpot, transition, watermark, sound and draw-order
 * components are then appended, and extra-win handling is switched to the state-machine form for
 * SpinResponse.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot275.Jackpot;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.Watermarks;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SoundsComponents;

namespace TelmeRia.PririTix.Components
{
    public class Slot275Builder : DynamicGameStateMachineIocBuilder<Slot275BuilderModule>
    {
        public Slot275Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the two removals below target components in the inherited list.
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<FreeDoubleXpComponent>();

            // Sound comes from Slot137SoundComponent, taken from another slot's namespace,
            // together with the shared random and conditional welcome sound components.
            Bootstrapper.AddComponent<Slot275JackpotComponent>()
                        .AddComponent<TransitionComponent>()
                        .AddComponent<WatermarkComponent>()
                        .AddComponent<Slot137SoundComponent>()
                        .AddComponent<RandomSlotSoundsComponent>()
                        .AddComponent<DefaultIconsDrawOrderComponent>()
                        .AddComponent<ConditionalWelcomeSoundComponent>();

            Bootstrapper.ReplaceExtraWinComponentsWithStateMachine<SpinResponse>();
        }
    }
}

/*
 * Specialises Slot273Builder for another module. base.AddComponentsInternal runs the whole Slot273
 * list, and this override then removes four components and places an after-bonus extra-win
 * component relative to ScaleComponent. It also swaps the total-win animation for the Slot237
 * variant and appends two bonus components.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot237;
using TelmeRia.Slot.Slot.Slot273.Footer;
using TelmeRia.Slot.Slot.Slot281.Bonus;
using TelmeRia.Slot.Slot.Slot281;

namespace TelmeRia.PririTix.Components
{
    public class Slot281Builder : Slot273Builder<Slot281BuilderModule>
    {
        public Slot281Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // CustomBackgroundComponent is one that Slot273Builder appends. The two SpinResponse
            // win components are removed after the base's
            // ReplaceExtraWinComponentsWithStateMachine<SpinResponse> call has run.
            Bootstrapper.RemoveComponent<StartBonusComponent>()
                        .RemoveComponent<CustomBackgroundComponent>()
                        .RemoveComponent<BigWinStmComponent<SpinResponse>>()
                        .RemoveComponent<MegaWinStmComponent<SpinResponse>>();

            Bootstrapper.InsertAfter<Slot281ExtraWinAfterBonusComponent, ScaleComponent>();

            // Slot273TotalWinAnimationComponent is appended by Slot273Builder, so this replacement
            // relies on the base running first.
            Bootstrapper.ReplaceComponent<Slot273TotalWinAnimationComponent, Slot237TotalWinAnimationComponent>();

            Bootstrapper.AddComponent<Slot281ExternalBonusCompletedComponent>()
                        .AddComponent<Slot281ProgressBonusEndedComponent>();
        }
    }
}

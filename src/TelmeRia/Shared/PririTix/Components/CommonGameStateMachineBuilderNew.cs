/*
 * Extends the common component builder for state-machine games: it registers the environment
 * decorator components, lets the base class add its own, and then places the experience,
 * event-sender and free-spin popup components behind FreeDoubleXpComponent.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.GameRuleLogic;

namespace TelmeRia.Shared.PririTix.Components
{
    public abstract class CommonGameStateMachineBuilderNew<T> : CommonComponentsBuilderNew<T>
        where T : CommonGameStateMachineBuilderModule, new()
    {
        protected CommonGameStateMachineBuilderNew(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        /// <summary>
        /// The environment components go in before the base registrations, and the inserts come
        /// last because they look up components that the earlier calls registered.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            Bootstrapper.AddEnvironmentComponents();

            base.AddComponentsInternal();

            // Each insert is placed after the one inserted before it. The result is FreeDoubleXp,
            // Experience, FooterEventSender, PopupEventSender, FreeSpinStartPopup, FreeSpinsEndPopup.
            // FreeDoubleXpComponent must already be registered, or the lookup throws.
            Bootstrapper.InsertAfter<ExperienceComponent, FreeDoubleXpComponent>()
                .InsertAfter<FooterEventSenderComponent, ExperienceComponent>()
                .InsertAfter<PopupEventSenderComponent, FooterEventSenderComponent>()
                .InsertAfter<FreeSpinStartPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<FreeSpinsEndPopupComponent, FreeSpinStartPopupComponent>();
        }
    }
}

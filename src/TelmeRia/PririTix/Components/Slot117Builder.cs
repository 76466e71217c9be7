/*
 * Sets up Slot117 on the common state machine builder. It removes three default components and
 * builds two anchored chains, one after PopupEventSenderComponent and one after
 * ReelsTouchAreaComponent.
 */
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Slot.Slot117;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.Components.DrawOrder;

namespace TelmeRia.PririTix.Components
{
    public class Slot117Builder : CommonGameStateMachineBuilderNew<Slot117BuilderModule>
    {
        public Slot117Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // BaseActionPlanBuilderComponent is removed and inserted again after
            // Slot117HideUnderExpandedActivatorComponent, which moves it behind the welcome sound,
            // the draw order and that activator. AnticipatorsActivatorComponent is removed with no
            // replacement. From WelcomeSoundComponent on, each call anchors on the type placed by
            // the previous call, so the written order is the order in the list.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<AnticipatorsActivatorComponent>()
                .RemoveComponent<BaseActionPlanBuilderComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<WelcomeSoundComponent, PopupEventSenderComponent>()
                .InsertAfter<UpperOrderedIconsDrawOrderComponent, WelcomeSoundComponent>()
                .InsertAfter<Slot117HideUnderExpandedActivatorComponent, UpperOrderedIconsDrawOrderComponent>()
                .InsertAfter<BaseActionPlanBuilderComponent, Slot117HideUnderExpandedActivatorComponent>()
                .InsertAfter<Slot117ScatterSelectorComponent, ReelsTouchAreaComponent>()
                .InsertAfter<TotalWinAnimationComponent,Slot117ScatterSelectorComponent>()
                .InsertAfter<RandomSlotSoundsComponent, TotalWinAnimationComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, RandomSlotSoundsComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot117SubstituteIconComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<Slot117ProgressPanelComponent, Slot117SubstituteIconComponent>();
        }
    }
}

/*
 * Adjusts the slot 100 component set: the base builder fills the bootstrapper's list first, then
 * this override removes the common wild activator and action plan builder, moves the footer, and
 * splices in respins recovery and animation, welcome sound, sticky icons, draw order and a custom
 * bonus action plan builder.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot100;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.PririTix.Components
{
    public class Slot100Builder : CommonGameStateMachineBuilderNew<Slot100BuilderModule>
    {

        public Slot100Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            // Runs before the edits below so that they act on the list the base builder produces.
            base.AddComponentsInternal();

            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BaseActionPlanBuilderComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<EndFreeSpinToRespinRecoveryComponent, BaseGameLogicComponent>()
                .InsertAfter<JackAndBeanReSpinsAnimationComponent, EndFreeSpinToRespinRecoveryComponent>()
                .InsertAfter<WelcomeSoundComponent, PopupEventSenderComponent>()
                .InsertAfter<StickyIconComponent, WelcomeSoundComponent>()
                .InsertAfter<UpperOrderedIconsDrawOrderComponent, StickyIconComponent>()
                .InsertAfter<CustomBonusActionPlanBuilderComponent, UpperOrderedIconsDrawOrderComponent>()
               ;

        }

    }
}

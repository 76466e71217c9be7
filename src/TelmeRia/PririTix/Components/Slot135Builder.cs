/*
 * Configures Slot135 on the dynamic state-machine builder. After the base list is built and the
 * common wild activator removed, the footer is placed before its sound component. Slot135 wild
 * components are inserted after the footer and after ScaleComponent. Progress, map, sound and
 * animation components are appended, including Slot137SoundComponent from the Slot137 namespace.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot135;
using TelmeRia.Slot.Slot.Slot135.ProgressBonus;
using TelmeRia.Slot.Slot.Slot135.ReferenceAnimation;
using TelmeRia.Slot.Slot.Slot135.WildAnimations;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot135Builder : DynamicGameStateMachineIocBuilder<Slot135BuilderModule>
    {
        public Slot135Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            // Three components anchor on ScaleComponent in turn, so their relative order comes
            // from the order of these calls. MoveAnimationsAfter comes last so that its anchor,
            // Slot137SoundComponent, has already been added.
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<Slot135ExpandableWildComponent, FooterComponent>()
                .InsertAfter<Slot135SubstituteWildComponent, ScaleComponent>()
                .InsertAfter<Slot135WildActivatorComponent, ScaleComponent>()
                .InsertAfter<Slot135FairyAnimationComponent, ScaleComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<Slot135StickyWildComponent>()
                .AddComponent<Slot135ProgressPanelComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<Slot135ProgressionGameMapComponent>()
                .AddComponent<ReferenceFlyingAnimationComponent>()
                .AddComponent<Slot137SoundComponent>()
                .MoveAnimationsAfter<Slot137SoundComponent>();
        }
    }
}

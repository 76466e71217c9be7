using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot166;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot166.Jackpot;
using TelmeRia.Slot.Slot.Slot166.Progress;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Components.ReferenceAnimation;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Slot.SlotCommon;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;
#endif


namespace TelmeRia.PririTix.Components
{
    public class Slot166Builder: DynamicGameStateMachineIocBuilder<Slot166BuilderModule>
    {
        public Slot166Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot166ProgressLocker, CompositeLandingAnimatorComponent>()
                .InsertAfter<UpperOrderedIconsDrawOrderComponent, PopupEventSenderComponent>()
                .InsertAfter<TotalWinAnimationComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
                .InsertAfter<Slot166JackpotComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot166QuickHitAnimationComponent, Slot166JackpotComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot166QuickHitAnimationComponent>()
                .InsertAfter<AdditionalFreeSpinsBgComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot144CollapseIconsComponent, AdditionalFreeSpinsBgComponent>()
                .InsertAfter<Slot144WildIconAnimationComponent, Slot144CollapseIconsComponent>()
                .InsertAfter<CustomAnticipatorsReelSoundModelComponent, Slot144WildIconAnimationComponent>()
                .InsertAfter<Slot166BoostComponent, CustomAnticipatorsReelSoundModelComponent>()
                .InsertAfter<Slot166ProgressPanelComponent, Slot166BoostComponent>()
                .InsertAfter<Slot166ProgressMapComponent, Slot166ProgressPanelComponent>()
                .InsertAfter<ReferenceFliyngAnimationComponent, Slot166ProgressMapComponent>()
            ;
            Bootstrapper.MoveAfter<MegaWinComponent, BigWinComponent>();

        }
    }
}

using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot171;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot129;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;
#endif


namespace TelmeRia.PririTix.Components
{
    public class Slot171Builder: Slot171Builder<Slot171BuilderModule>
    {
        public Slot171Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
    
    public class Slot171Builder<TModule>: DynamicGameStateMachineIocBuilder<TModule> where TModule :DynamicGameStateMachineBuilderModule,new()
    {
        public Slot171Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>().RemoveComponent<AnticipatorsActivatorComponent>();
            Bootstrapper
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<Slot171BreakingTilesComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<StickyIconsDrawOrderComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
                .InsertAfter<Slot129StickyWildComponent, StickyIconsDrawOrderComponent>()
                .InsertAfter<TotalWinAnimationComponent ,Slot129StickyWildComponent>()
                .InsertAfter<RandomSlotSoundsComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot171JackpotComponent, RandomSlotSoundsComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot171JackpotComponent>()
                .InsertAfter<WelcomeSoundComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<Slot171TooltipComponent, WelcomeSoundComponent>()
                ;
        }
    }
}

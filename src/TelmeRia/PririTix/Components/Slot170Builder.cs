using Autofac;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot170;
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Jackpot;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot166.Progress;
using TelmeRia.Slot.SlotCommon;
using IconsCashComponent = TelmeRia.Slot.Slot.Slot137.Slot137IconsCashComponent;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Components.ReferenceAnimation;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot166;
using EnvironmentComponents = TelmeRia.Slot.EnvironmentComponents;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;
#endif


namespace TelmeRia.PririTix.Components
{
    public class Slot170Builder: MultiEngineGameStateMachineIocBuilder<Slot170BuilderModule>
    {
        public Slot170Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
        
        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .MoveAfter<ScaleComponent, SlotCenteringComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<IconsCashComponent, EnvironmentComponents.ReelsTouchAreaComponent>()
                .InsertAfter<Slot170AnimReelEngineComponent, IconsCashComponent>()
                .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, Slot170AnimReelEngineComponent>()
                .InsertAfter<TotalWinAnimationComponent, MultiEngineStickyIconsDrawOrderComponent>()
                .InsertAfter<Slot137SoundComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot155FreeSpinsBgComponent, Slot137SoundComponent>()
                .InsertAfter<Slot170StickyIconComponent, Slot155FreeSpinsBgComponent>()
                .InsertAfter<Slot170JackpotComponent, Slot170StickyIconComponent>()
                .InsertAfter<Slot170ReSpinStickyIconComponent, Slot170JackpotComponent>()
                .InsertAfter<Slot170SubstituteIconComponent, Slot170ReSpinStickyIconComponent>()
                .InsertAfter<Slot166BoostComponent, Slot170SubstituteIconComponent>()
                .InsertAfter<Slot166ProgressPanelComponent, Slot166BoostComponent>()
                .InsertAfter<Slot166ProgressMapComponent, Slot166ProgressPanelComponent>()
                .InsertAfter<ReferenceFliyngAnimationComponent, Slot166ProgressMapComponent>()
                .InsertAfter<Slot170RespinCounterPanelComponent, ScatterAnimationComponent>()
                .InsertAfter<Slot170FrameGlowEffect, Slot170RespinCounterPanelComponent>()
                .InsertAfter<Slot170RespinSoundsComponent, Slot170FrameGlowEffect>()
                ;
            Bootstrapper
                .MoveAfter<MegaWinComponent, FreeSpinAnimationComponent>()
                .MoveAfter<BigWinComponent, MegaWinComponent>()
                .InsertAfter<RandomSlotSoundsComponent, BigWinComponent>();
            Bootstrapper
                .AddComponent<MultiEngineDefaultReelEngineComponent>();
        }
    }
}

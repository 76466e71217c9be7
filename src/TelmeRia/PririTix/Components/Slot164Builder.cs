using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot164.Scatter;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;
using TelmeRia.Shared.Slot.Components.DominoFeature;
using TelmeRia.Shared.Slot.Components.DominoFeature.Map;
using TelmeRia.Shared.Slot.Components.DominoFeature.Timer;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;

#endif


namespace TelmeRia.PririTix.Components
{
    public class Slot164Builder: MultiEngineGameStateMachineIocBuilder<Slot164BuilderModule>
    {
        public Slot164Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<DominoTimerComponent, BaseGameLogicComponent>()
                .InsertAfter<DominoPanelComponent, DominoTimerComponent>()
                .InsertAfter<DominoFeatureComponent, DominoPanelComponent>()
                .InsertAfter<DominoMapComponent, DominoFeatureComponent>()
                .InsertAfter<DominoDenominationComponent, DominoMapComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertBefore<TotalWinAnimationComponent, RegularSpinAnimationComponent>()
                .InsertBefore<Slot164FreeSpinsSlotSwitcherComponent,RegularSpinAnimationComponent>()
                .InsertBefore<RandomSlotSoundsComponent,RegularSpinAnimationComponent>()
                .InsertBefore<AlternativeFreeSpinsBgSoundComponent,RegularSpinAnimationComponent>()
                .InsertBefore<Slot164WelcomeSoundComponent,RegularSpinAnimationComponent>()
                .InsertBefore<Slot164WheelOfFortuneComponent,RegularSpinAnimationComponent>()
                .InsertBefore<MultiEngineIconsDrawOrderComponent,RegularSpinAnimationComponent>()
                ;
            
            
        }
    }
}

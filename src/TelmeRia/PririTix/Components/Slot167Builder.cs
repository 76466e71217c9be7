using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.EnvironmentComponents;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;
#endif
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot141.Engine;
using TelmeRia.Slot.Slot.Slot167;
using TelmeRia.Slot.Slot.Slot167.Animation;
using TelmeRia.Slot.Slot.Slot167.BigVideo;
using TelmeRia.Slot.Slot.Slot167.Jackpot;
using TelmeRia.Slot.Slot.Slot167.Popups;
using TelmeRia.Slot.Slot.Slot167.SlotSwitch;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot167Builder: Slot167Builder<Slot167BuilderModule>
    {
        public Slot167Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
    
    public class Slot167Builder<T>: MultiEngineGameStateMachineIocBuilder<T> where T:Slot167BuilderModule,new()
    {
        public Slot167Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<StartBonusComponent>();
            Bootstrapper
            .MoveBefore<FooterComponent,FooterSoundComponent>()
            .InsertBefore<DeinitializeIconsVideoComponent,FooterComponent>()
            .InsertAfter<LandedIconComponent, ScaleComponent>()
            .AddComponent<Slot141EngineHelper>()
            .AddComponent<MultiEngineStickyIconComponent>()
            .AddComponent<TotalWinAnimationComponent>()
            .AddComponent<Slot167JackpotComponent>()
            .AddComponent<WelcomeSoundComponent>()
            .AddComponent<Slot167AlternativeFreeSpinsBgSoundComponent>()
            .AddComponent<Slot167CustomFreeSpinsBgComponent>()
            .AddComponent<Slot167ScatterSlotSwitcherComponent>()
            .AddComponent<Slot167JackpotTooltipComponent>()
            .AddComponent<Slot167BigVideoActivatorComponent>()
            .AddComponent<Slot167AnimationProviderComponent>()
            .AddComponent<Slot167FeatureSpinPopupComponent>()
            .AddComponent<Slot167FloatingTextPopupComponent>()
            .MoveAfter<PopupEventSenderComponent,
                Slot167FloatingTextPopupComponent>()
            .AddComponent<Slot167PopcornAnimationComponent>()
            .MoveAnimationsAfter<Slot167PopcornAnimationComponent>()
            ;
            
        }
    }
}

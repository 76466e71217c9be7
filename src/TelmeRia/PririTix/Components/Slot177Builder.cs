using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.Slot.Slot170;
using TelmeRia.Slot.Slot.Slot177;
using TelmeRia.Slot.Slot.Slot177.Animations;
using TelmeRia.Slot.Slot.Slot177.Jackpot;
using TelmeRia.Slot.Slot.Slot177.Scatter;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Components.LandingAnimator;
#if DEVELOPMENT_BUILD
using ContentSystem.API.ContentEditor.CsInspector.Attributes;
using XLog;
#endif

namespace TelmeRia.PririTix.Components
{
    public class Slot177Builder: DynamicGameStateMachineIocBuilder<Slot177BuilderModule>
    {
        public Slot177Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<Slot177LandedIconComponent, LandedIconComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, Slot177LandedIconComponent>()
                .InsertAfter<Slot134SubstituteWildComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<TotalWinAnimationComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot177JackpotComponent, Slot134SubstituteWildComponent>()
                .AddComponent<Slot177WheelOfFortuneComponent>()
                .AddComponent<DefaultIconsDrawOrderComponent>()
                .AddComponent<Slot177IconOnReelComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .AddComponent<FreeSpinsAfterBonusComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<CustomAnticipatorsReelSoundModelComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                ;
        }
    }
}

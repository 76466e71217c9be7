/*
 * Configures the Slot213 game on the multi-engine state-machine builder with a single chain after
 * the base setup. The chain removes the common wild activator and anchors the landing,
 * reel-engine, animation and jackpot components in sequence. It places the start popup after the
 * popup event sender and adds the Slot213 particle, bag, bet-popup and denomination components. It
 * also adds sound and tooltip types from Slot137 and Slot203, and ends by moving the animations
 * after the custom background.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot213.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Non-generic, with the module type fixed to Slot213BuilderModule.
    /// </summary>
    public class Slot213Builder : MultiEngineGameStateMachineIocBuilder<Slot213BuilderModule>
    {
        public Slot213Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {

        }

        protected override void AddComponentsInternal()
        {
            // Runs first so the removal and moves below act on what the base builder set up.
            base.AddComponentsInternal();

            // Slot213AnimationComponent must follow CompositeLandingAnimatorComponent, which is
            // itself inserted after LandedIconComponent two lines earlier, so keep these anchor
            // lines in order. MoveAnimationsAfter is last because its anchor,
            // CustomBackgroundComponent, is only added on the line before it.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                // высокие анимации, например в кнопках, ставить сюда
                .InsertAfter<Slot213AnimationComponent, CompositeLandingAnimatorComponent>()
                .InsertAfter<Slot213JackpotComponent, Slot213AnimationComponent>()
                .InsertAfter<StartSlotPopupComponent, Shared.Slot.SlotEventSenders.PopupEventSenderComponent>()
                .AddComponent<Slot213RocksParticleComponent>()
                .AddComponent<Slot213BagComponent>()
                .AddComponent<Slot213ChangeBetPopupComponent>()
                .AddComponent<Slot213DenominationComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<CustomBackgroundComponent>()
                .MoveAnimationsAfter<CustomBackgroundComponent>()
            ;
        }
    }
}

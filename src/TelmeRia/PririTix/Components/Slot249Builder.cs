/*
 * Sets up the slot 249 game on the multi-engine builder with Slot249BuilderModule. After the base
 * registration it removes the common wild activator and the line renderer and positions
 * LandedIconComponent against ScaleComponent. It then adds the reel engine, background, sound,
 * feature-bet, jackpot tooltip, multiplier and free-spin panel components. Finally it positions
 * TotalWinAnimationComponentNew against the multiplier icon animation component added in that
 * chain.
 */
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SoundsComponents;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot203;
using TelmeRia.Slot.Slot.Slot249;
using TelmeRia.Slot.Slot.Slot249.Bonus;
using TelmeRia.Slot.Slot.Slot249.FeatureBet;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot249Builder : MultiEngineGameStateMachineIocBuilder<Slot249BuilderModule>
    {
        public Slot249Builder(SlotBootstrapper bootstrapper)
            : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();
            Bootstrapper.RemoveComponent<LineRendererComponent>();
            Bootstrapper.InsertAfter<LandedIconComponent, ScaleComponent>();

            // The reel engine is the only component here added with an explicit argument, 0, and
            // the rest of the chain uses the parameterless form.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot249CustomBackgroundComponent>()
                .AddComponent<AlternativeFreeSpinsBgSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<ConditionalWelcomeSoundComponent>()
                .AddComponent<Slot249InGameProcessorFactory>()
                .AddComponent<Slot249FeatureBetComponent>()
                .AddComponent<Slot203JackpotTooltipComponent>()
                .AddComponent<Slot249MultiplierIconAnimationComponent>()
                .AddComponent<Slot249FreeSpinsAccumulatorPanelComponent>()
                .AddComponent<Slot249FreeSpinPanelAnimationController>();

            // Must follow the add chain, because its anchor
            // Slot249MultiplierIconAnimationComponent is only registered there.
            Bootstrapper.InsertAfter<TotalWinAnimationComponentNew, Slot249MultiplierIconAnimationComponent>();
        }
    }
}

/*
 * Assembles one machine's component list on the dynamic state-machine base. The base builder fills
 * the list first. A single chain on the bootstrapper then removes one component, inserts and
 * appends components by type, and reorders the footer and animation parts. Each positional step
 * names an anchor that the base list or an earlier step already placed, so the order of calls
 * matters.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.FeatureBlast;
using TelmeRia.Slot.Slot.Slot151.FreeSpins;
using TelmeRia.Slot.Slot.Slot151.Jackpot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.PririTix.Components;
using Monosyne.Components;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Builds the component list for this machine on the dynamic state-machine base.
    /// </summary>
    public class Slot151Builder : DynamicGameStateMachineIocBuilder<TelmeRia.Slot.BootstrapperModules.Slot151BuilderModule>
    {
        /// <summary>
        /// Hands the bootstrapper to the base builder; this class keeps no state, and all later
        /// edits go through the base's Bootstrapper.
        /// </summary>
        public Slot151Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        /// <summary>
        /// Each call in the chain acts on the list as the previous call left it. For example,
        /// MoveAnimationsAfter can name WelcomeSoundComponent only because an earlier step in the
        /// same chain appended it.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            // The base call must come first because this method never adds the
            // BaseGameLogicComponent, FooterComponent or FooterSoundComponent anchors; only the
            // base list supplies them.
            base.AddComponentsInternal();
            // The two landing steps anchor on ScaleComponent, and then on the component just
            // inserted.
            Bootstrapper
                .RemoveComponent<CommonWildActivatorComponent>()
                .InsertAfter<FeatureBlastPanelComponent, BaseGameLogicComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot151FreeSpinsSelectorComponent>()
                .AddComponent<Slot151FreeSpinMultiplierComponent>()
                .AddComponent<Slot151JackpotComponent>()
                .AddComponent<Slot151FreeSpinsBackgroundComponent>()
                .AddComponent<Slot151TooltipComponent>()
                .AddComponent<AlternativeAutoSpinsSoundComponent>()
                .AddComponent<RandomSlotSoundsComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .MoveAnimationsAfter<WelcomeSoundComponent>();
        }
    }
}

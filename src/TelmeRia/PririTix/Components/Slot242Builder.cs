/*
 * Builds the Slot242 multi-engine component set through a generic builder that Slot242Builder
 * closes over Slot242BuilderModule. After the base call it removes the wild activator, the line
 * renderer and the big and mega win components. It then appends components from the Slot137,
 * Slot237 and Slot242 namespaces. Finally it places the extra-win, chest, jackpot and fortune
 * components around FreeSpinAnimationComponent and ExtraWinComponent in one ordered chain.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Slot.Slot237.KeyIndicator;
using TelmeRia.Slot.Slot.Slot237.ProgressiveChests;
using TelmeRia.Slot.Slot.Slot237.Jackpot;
using TelmeRia.Slot.Slot.Slot242;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot242.Footer;
using TelmeRia.Slot.Slot.Slot242.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot242.Jackpot;

namespace TelmeRia.PririTix.Components
{
    public class Slot242Builder : Slot242Builder<Slot242BuilderModule>
    {
        public Slot242Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// TModule must derive from MultiEngineComponentsBuilderModule and have a parameterless
    /// constructor.
    /// </summary>
    public class Slot242Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        public Slot242Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();

            // Line rendering and the big and mega win components are dropped with no replacements.
            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<LineRendererComponent>()
                .RemoveComponent<BigWinComponent>()
                .RemoveComponent<MegaWinComponent>();

            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>(0)
                .AddComponent<Slot242TotalWinAnimationComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<Slot242StickyIconComponent>()
                .AddComponent<Slot242SlotSwitcherComponent>()
                .AddComponent<Slot137RespinCounterPanelComponent>()
                .AddComponent<Slot137IconsCashComponent>()
                .AddComponent<Slot237KeyProgressionIndicatorComponent>()
                .AddComponent<WelcomeSoundComponent>()
                .AddComponent<Slot242JackpotTooltipComponent>()
                .AddComponent<RandomSlotSoundsComponent>();

            // The three InsertBefore calls anchored on ExtraWinComponent rely on the first
            // InsertAfter having placed it, so reordering the chain can leave them without an
            // anchor. FreeSpinAnimationComponent is the anchor for the two extra-win components,
            // which go after it, and for the chest, which goes before it.
            Bootstrapper
                .InsertAfter<ExtraWinComponent, FreeSpinAnimationComponent>()
                .InsertAfter<ExtraWinAfterBonusComponent, FreeSpinAnimationComponent>()
                .InsertBefore<Slot237ProgressiveChestComponent, FreeSpinAnimationComponent>()
                .InsertBefore<Slot237JackpotComponent, ExtraWinComponent>()
                .InsertBefore<Slot242SuperJackpotComponent, ExtraWinComponent>()
                .InsertBefore<Slot242GoodFortuneComponent, ExtraWinComponent>();
        }
    }
}

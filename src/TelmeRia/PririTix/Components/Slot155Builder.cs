/*
 * Defines a component list for multi-engine machines that is generic over the bootstrapper module,
 * plus a non-generic class that fixes the module for this machine. After the multi-engine base
 * fills the list, one chain moves the footer and win components and drops two components. It then
 * threads a long run of inserts, each anchoring on the one placed just before it. That run, from
 * the icons-cash component to the free-spins background, therefore keeps its written order after
 * ReelsTouchAreaComponent.
 */
using TelmeRia.Core.Lines;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.PririTix.Components;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// The component list is generic over the module, so more than one module can share it. The
    /// non-generic class below binds it to Slot155.
    /// </summary>
    public class Slot155Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : MultiEngineComponentsBuilderModule, new()
    {
        /// <summary>
        /// Passes the bootstrapper straight to the multi-engine base; derived builders reach the
        /// base only through this constructor.
        /// </summary>
        public Slot155Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }

        /// <summary>
        /// Any module that derives from MultiEngineComponentsBuilderModule and has a parameterless
        /// constructor can reuse this whole list. A subclass can call this override and then edit
        /// the result.
        /// </summary>
        protected override void AddComponentsInternal()
        {
            // Every anchor outside the insert run comes from the base list: ScaleComponent,
            // PopupEventSenderComponent, ReelsTouchAreaComponent, FreeSpinAnimationComponent and
            // the footer and win components. MultiEngineDefaultReelEngineComponent is appended
            // last with no argument, whereas the Slot152 and Slot161 builders pass 0.
            base.AddComponentsInternal();
            // The win moves come first. RandomSlotSoundsComponent is inserted after
            // BigWinComponent, so it relies on BigWin having already been moved behind MegaWin.
            Bootstrapper
                .MoveBefore<FooterComponent, FooterSoundComponent>()
                .MoveAfter<MegaWinComponent, FreeSpinAnimationComponent>()
                .MoveAfter<BigWinComponent, MegaWinComponent>()
                .RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BonusAnimationComponent>()
                .InsertAfter<LandedIconComponent, ScaleComponent>()
                .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
                .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
                .InsertAfter<Slot155IconsCashComponent, ReelsTouchAreaComponent>()
                .InsertAfter<Slot155JackpotComponent, Slot155IconsCashComponent>()
                .InsertAfter<Slot155NudgingComponent, Slot155JackpotComponent>()
                .InsertAfter<Slot137AnimReelEngineComponent, Slot155NudgingComponent>()
                .InsertAfter<Slot155LineBorderComponent, Slot137AnimReelEngineComponent>()
                .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, Slot155LineBorderComponent>()
                .InsertAfter<TotalWinAnimationComponent, MultiEngineStickyIconsDrawOrderComponent>()
                .InsertAfter<Slot155StickyIconComponent, TotalWinAnimationComponent>()
                .InsertAfter<Slot155JackpotTooltipComponent, Slot155StickyIconComponent>()
                .InsertAfter<AlternativeFreeSpinsBgSoundComponent, Slot155JackpotTooltipComponent>()
                .InsertAfter<Slot155FreeSpinsBgComponent, AlternativeFreeSpinsBgSoundComponent>()
                .InsertAfter<RandomSlotSoundsComponent, BigWinComponent>()
                .AddComponent<MultiEngineDefaultReelEngineComponent>();
        }
    }

    /// <summary>
    /// Binds the generic Slot155 list to its own module.
    /// </summary>
    public class Slot155Builder : Slot155Builder<TelmeRia.Slot.BootstrapperModules.Slot155BuilderModule>
    {
        /// <summary>
        /// Only fixes the module to Slot155BuilderModule and adds nothing, so this machine's list
        /// is exactly the generic one.
        /// </summary>
        public Slot155Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }
}

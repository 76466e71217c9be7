/*
 * Builds Slot137's component list on the multi-engine state-machine builder, with the generic
 * class carrying all the work so the module type can be swapped. The override runs in stages that
 * depend on each other. The base fills the list, then some shared components are removed or
 * replaced and Slot137 components are added. Moves then pull them into place around the footer,
 * ScaleComponent and ReelsTouchAreaComponent. The default multi-engine reel engine is added only
 * after all the moves.
 */
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.DrawOrder;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    public class Slot137Builder : Slot137Builder<Slot137BuilderModule>
    {
        public Slot137Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

    /// <summary>
    /// The constraint accepts any MultiEngineComponentsBuilderModule with a parameterless
    /// constructor, a wider set than Slot137BuilderModule alone.
    /// </summary>
    public class Slot137Builder<TModule> : MultiEngineGameStateMachineIocBuilder<TModule>
        where TModule : Shared.BootstrapperModules.MultiEngineComponentsBuilderModule, new()
    {
        public Slot137Builder(SlotBootstrapper componentCollection) : base(componentCollection)
        {
        }

        protected override void AddComponentsInternal()
        {
            base.AddComponentsInternal();
            Bootstrapper.AddComponent<OutOfCoinsComponent>();

            Bootstrapper.RemoveComponent<CommonWildActivatorComponent>()
                .RemoveComponent<BonusAnimationComponent>()
                .RemoveComponent<PopupEventSenderComponent>()
                .RemoveCommonExtraWinComponents();

            // After the shared extra-win components are removed, ExtraWinComponent is inserted
            // after ScaleComponent.
            Bootstrapper.InsertAfter<ExtraWinComponent, ScaleComponent>();

            Bootstrapper.ReplaceComponent<RateUsComponent, NewRateUsComponent>();
            Bootstrapper.ReplaceComponent<FreeDoubleXpComponent, ShowFreeDoubleXpComponent>();

            // The MoveAfter and MoveBefore blocks below reposition most of these. The add order
            // mainly decides where the unmoved ones end up: the free-spin popups, the paytable
            // popup and CompositeLandingAnimatorComponent.
            Bootstrapper
                .AddComponent<Slot137AnimReelEngineComponent>()
                .AddComponent<Slot137StickyIconsDrawOrderComponent>()
                .AddComponent<Slot137JackpotTooltipComponent>()
                .AddComponent<TotalWinAnimationComponent>()
                .AddComponent<Slot137StickyIconComponent>()
                .AddComponent<Slot137IconsCashComponent>()
                .AddComponent<Slot137SoundComponent>()
                .AddComponent<Slot137FreeSpinBackgroundComponent>()
                .AddComponent<LandedIconComponent>()
                .AddComponent<AfterStopDelayComponent>()
                .AddComponent<Slot137JackpotComponent>()
                .AddComponent<Slot137RespinCounterPanelComponent>()
                .AddComponent<Slot137RespinSoundsComponent>()
                .AddComponent<CompositeLandingAnimatorComponent>()
                .AddComponent<FreeSpinStartPopupComponent>()
                .AddComponent<FreeSpinsEndPopupComponent>()
                .AddComponent<Shared.Popups.Paytable.PaytablePopupComponent>();

            // The second and fourth moves anchor on the component the move before them placed.
            // This forms the runs FooterComponent, FooterSoundComponent, BetManagerComponent and
            // ScaleComponent, LandedIconComponent, AfterStopDelayComponent.
            Bootstrapper
                .MoveAfter<FooterSoundComponent, FooterComponent>()
                .MoveAfter<BetManagerComponent, FooterSoundComponent>()
                .MoveAfter<LandedIconComponent, ScaleComponent>()
                .MoveAfter<AfterStopDelayComponent, LandedIconComponent>();

            // All eleven moves share ReelsTouchAreaComponent as their anchor, so their relative
            // order in front of it follows the order of these calls.
            Bootstrapper
                .MoveBefore<Slot137RespinCounterPanelComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137RespinSoundsComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137JackpotComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137JackpotTooltipComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137AnimReelEngineComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137StickyIconsDrawOrderComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137StickyIconComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137IconsCashComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137SoundComponent, ReelsTouchAreaComponent>()
                .MoveBefore<Slot137FreeSpinBackgroundComponent, ReelsTouchAreaComponent>()
                .MoveBefore<TotalWinAnimationComponent, ReelsTouchAreaComponent>();

            // It is added only after every move has run, so none of the moves above affect its
            // position.
            Bootstrapper.AddComponent<MultiEngineDefaultReelEngineComponent>();
        }
    }
}

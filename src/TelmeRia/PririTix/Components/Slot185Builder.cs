/*
 * Builds Slot185's component list on the dynamic state machine builder. After the base set is
 * added, the common wild activator is removed and the footer, landing and draw-order components
 * are placed against anchors from the base set. The game's own components are then placed ahead of
 * RegularSpinAnimationComponent instead of at the end.
 */
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot185;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Market;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  public class Slot185Builder : DynamicGameStateMachineIocBuilder<Slot185BuilderModule>
  {
    public Slot185Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    /// <summary>
    /// A trace of the InsertBefore run with anchor R: after TotalWinAnimationComponent the list
    /// holds [TotalWin, R], and after AlternativeFreeSpinsBgSoundComponent it holds [TotalWin,
    /// AltBgSound, R]. After all ten inserts, RandomSlotSoundsComponent sits directly before R.
    /// CompositeLandingAnimatorComponent anchors on LandedIconComponent, which is inserted the step
    /// before, so those two steps must keep their order.
    /// </summary>
    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // Every InsertBefore here uses the same anchor, RegularSpinAnimationComponent. If each
      // insert lands directly before that anchor, the components keep the listed order, because
      // each new one falls between the previous one and the anchor.
      Bootstrapper
        .RemoveComponent<CommonWildActivatorComponent>()
        .MoveBefore<FooterComponent, FooterSoundComponent>()
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
        .InsertAfter<UpperOrderedIconsDrawOrderComponent, PopupEventSenderComponent>()
        .InsertBefore<TotalWinAnimationComponent, RegularSpinAnimationComponent>()
        .InsertBefore<AlternativeFreeSpinsBgSoundComponent, RegularSpinAnimationComponent>()
        .InsertBefore<AdditionalFreeSpinsBgComponent, RegularSpinAnimationComponent>()
        .InsertBefore<PuzzleProgressPanelComponent, RegularSpinAnimationComponent>()
        .InsertBefore<Slot185RequestHelperComponent, RegularSpinAnimationComponent>()
        .InsertBefore<Slot185FarmMarketComponent, RegularSpinAnimationComponent>()
        .InsertBefore<Slot185JackpotComponent, RegularSpinAnimationComponent>()
        .InsertBefore<FreeSpinsAfterBonusComponent, RegularSpinAnimationComponent>()
        .InsertBefore<WelcomeSoundComponent, RegularSpinAnimationComponent>()
        .InsertBefore<RandomSlotSoundsComponent, RegularSpinAnimationComponent>();
    }
  }
}

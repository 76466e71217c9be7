/*
 * Builds Slot184's component list on the dynamic state machine builder. After the base set is
 * added, one chain removes the common wild activator and places the footer, landing and popup
 * components against anchors from the base set. It then appends the game's sound, reel, wheel,
 * jackpot, progress, transition, tooltip and good fortune components, and finally moves the
 * animations after the tooltip.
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
using TelmeRia.Slot.Slot.Slot184;
using TelmeRia.Slot.Slot.Slot184.Jackpot;
using TelmeRia.Slot.Slot.Slot184.Progressive;
using TelmeRia.Slot.Slot.Slot184.Upgrade;
using TelmeRia.Slot.Slot.Slot184.WheelOfFortune;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  public class Slot184Builder : DynamicGameStateMachineIocBuilder<Slot184BuilderModule>
  {
    public Slot184Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    /// <summary>
    /// Two steps anchor on components placed earlier in this same chain.
    /// CompositeLandingAnimatorComponent anchors on LandedIconComponent, which is inserted one step
    /// before it. MoveAnimationsAfter anchors on InfoTooltipComponent, which is appended just
    /// before it. Each of these steps has to stay after the step that places its anchor.
    /// </summary>
    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // All steps run in one chain, so a failing anchor stops the whole sequence. The footer and
      // landing inserts anchor on base components, while the game components are appended in call
      // order.
      Bootstrapper
        .RemoveComponent<CommonWildActivatorComponent>()
        .MoveBefore<FooterComponent, FooterSoundComponent>()
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
        .InsertAfter<StartSlotPopupComponent, PopupEventSenderComponent>()
        .AddComponent<TotalWinAnimationComponent>()
        .AddComponent<RandomSlotSoundsComponent>()
        .AddComponent<Slot184SoundComponent>()
        .AddComponent<Slot184ReelAnimComponent>()
        .AddComponent<Slot184WheelOfFortuneComponent>()
        .AddComponent<Slot184JackpotComponent>()
        .AddComponent<Slot184ProgressPanelComponent>()
        .AddComponent<Slot184FeatureTransitionComponent>()
        .AddComponent<InfoTooltipComponent>()
        .AddComponent<Slot184GoodFortuneComponent>()
        .MoveAnimationsAfter<InfoTooltipComponent>();
    }
  }
}

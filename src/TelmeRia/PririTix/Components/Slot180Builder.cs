/*
 * Builds Slot180's component list on top of its base builder's list. It drops the anticipator and
 * common wild activators and threads landing, respin, wild, win, background, random feature, fade
 * and progress panel components into the order. It then brings the mega and big win components
 * behind them, followed by a run of tooltip and sound components. The list is resolved in this
 * order when BuildComponents runs.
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
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot180;
using TelmeRia.Slot.Slot.Slot180.ProgressPanel;
using TelmeRia.Slot.Slot.Slot180.RandomFeatures;
using TelmeRia.Slot.SlotCommon;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  public class Slot180Builder : DynamicGameStateMachineIocBuilder<Slot180BuilderModule>
  {
    public Slot180Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // Puts the footer ahead of its sound component, the reverse of how the common list places
      // them.
      Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
      Bootstrapper
        .RemoveComponent<AnticipatorsActivatorComponent>()
        .RemoveComponent<CommonWildActivatorComponent>();

      // Each InsertAfter anchors on the component the call before it placed, so each run keeps its
      // written order: Scale, LandedIcon, Slot180LandedIcon, CompositeLandingAnimator, and, after
      // the touch area, Slot180Respin through Slot180ProgressPanel. Reordering the calls moves the
      // anchors.
      Bootstrapper
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<Slot180LandedIconComponent, LandedIconComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, Slot180LandedIconComponent>()
        .InsertAfter<Slot180RespinComponent, ReelsTouchAreaComponent>().InsertAfter<Slot180SubstituteWildComponent,Slot180RespinComponent>()
          .InsertAfter<Slot180CashPayPopupComponent, Slot180SubstituteWildComponent>()
        .InsertAfter<TotalWinAnimationComponent, Slot180CashPayPopupComponent>()
        .InsertAfter<AdditionalFreeSpinsBgComponent, TotalWinAnimationComponent>()
        .InsertAfter<Slot144WildIconAnimationComponent, AdditionalFreeSpinsBgComponent>()
        .InsertAfter<RandomFeatureComponent<IRandomFeatureItem>, Slot144WildIconAnimationComponent>()
        .InsertAfter<Slot180FadeComponent, RandomFeatureComponent<IRandomFeatureItem>>()
        .InsertAfter<Slot180ProgressPanelComponent, Slot180FadeComponent>();

      // Mega and big win are moved, not added, so they sit right behind the progress panel with
      // mega first. The tooltip and sound inserts below then anchor on big win.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, Slot180ProgressPanelComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, ExtraWinsComponents.MegaWinComponent>();

      Bootstrapper
        .InsertAfter<Slot180TooltipComponent, ExtraWinsComponents.BigWinComponent>()
        .InsertAfter<Slot137SoundComponent, Slot180TooltipComponent>()
        .InsertAfter<Slot164WelcomeSoundComponent, Slot137SoundComponent>()
        .InsertAfter<SlotCommon.RandomSlotSoundsComponent, Slot164WelcomeSoundComponent>();
    }
  }
}

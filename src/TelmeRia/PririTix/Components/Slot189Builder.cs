/*
 * Builds the component list of Slot189 and of any machine that reuses it with its own module. The
 * generic builder drops the common wild activator and appends landing, free spins selector, draw
 * order, cash, jackpot, sound, win animation, tooltip and welcome sound components. It then
 * regroups the win components around the free spin animation. The non-generic class fixes the
 * module to Slot189BuilderModule.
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
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot189.Progressive;
using TelmeRia.Slot.Slot.Slot189.ScatterGame;
using TelmeRia.Slot.SlotCommon;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.PririTix.Components
{
  public class Slot189Builder : Slot189Builder<Slot189BuilderModule>
  {
    public Slot189Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
  }

  /// <summary>
  /// T may be any module derived from MultiEngineComponentsBuilderModule, so another machine can
  /// take this list with its own registrations.
  /// </summary>
  public class Slot189Builder<T> : MultiEngineGameStateMachineIocBuilder<T>
    where T : MultiEngineComponentsBuilderModule, new()
  {
    public Slot189Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      Bootstrapper
        .AddComponent<LandedIconComponent>()
        .AddComponent<CompositeLandingAnimatorComponent>()
        .AddComponent<Slot189FreeSpinsSelectorComponent>()
        .AddComponent<MultiEngineIconsDrawOrderComponent>()
        .AddComponent<Slot137IconsCashComponent>()
        .AddComponent<Slot189JackpotComponent>()
        .AddComponent<Slot137SoundComponent>()
        .AddComponent<TotalWinAnimationComponent>()
        .AddComponent<Slot155JackpotTooltipComponent>()
        .AddComponent<Slot164WelcomeSoundComponent>();

      // FreeSpinAnimationComponent is not added here, so the base list must already hold it. Each
      // call lands right after its anchor, so big win goes ahead of mega and both inserts go ahead
      // of big win. The result is FreeSpinAnimation, Slot189Progressive, Slot189StickyIcon,
      // BigWin, MegaWin.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, FreeSpinAnimationComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, FreeSpinAnimationComponent>()
        .InsertAfter<Slot189ProgressiveComponent, FreeSpinAnimationComponent>()
        .InsertAfter<Slot189StickyIconComponent, Slot189ProgressiveComponent>();
    }
  }
}

/*
 * Builds Slot179's component list on top of the multi-engine state machine builder. After the base
 * set is added, the common wild activator is removed and the game's components are appended. These
 * cover landing, jackpot, progressive, monster book, cash icon, random wild and good fortune
 * features, and the jackpot components are reused from Slot163. Nothing is placed relative to an
 * anchor, so all of these components follow the base set.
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
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.Slot.Slot179;
using TelmeRia.Slot.Slot.Slot179.GoodFortune;
using TelmeRia.Slot.Slot.Slot179.MonsterBook;
using TelmeRia.Slot.Slot.Slot179.Progressive;
using TelmeRia.Slot.Slot.Slot179.RandomWild;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  public class Slot179Builder : MultiEngineGameStateMachineIocBuilder<Slot179BuilderModule>
  {
    public Slot179Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    /// <summary>
    /// No move or insert steps appear here, unlike the other per-game builders, so changing the
    /// order of the AddComponent calls is the only way to change where these components sit.
    /// </summary>
    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // Runs after base.AddComponentsInternal, so it acts on the list the base has just filled,
      // and it runs before any game component is appended.
      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      // These components have no anchor, so their position comes only from the order of these
      // calls.
      Bootstrapper
        .AddComponent<LandedIconComponent>()
        .AddComponent<CompositeLandingAnimatorComponent>()
        .AddComponent<Slot179RequestHelperComponent>()
        .AddComponent<TotalWinAnimationComponent>()
        .AddComponent<MultiEngineIconsDrawOrderComponent>()
        .AddComponent<AlternativeAutoSpinsSoundComponent>()
        .AddComponent<AdditionalFreeSpinsBgComponent>()
        .AddComponent<Slot163JackpotComponent>()
        .AddComponent<Slot179MonsterBookComponent>()
        .AddComponent<Slot179ProgressiveComponent>()
        .AddComponent<Slot179ProgressiveChestComponent>()
        .AddComponent<Slot179IconsCashComponent>()
        .AddComponent<Slot163JackpotTooltipComponent>()
        .AddComponent<WelcomeSoundComponent>()
        .AddComponent<Slot179RandomWildComponent>()
        .AddComponent<Slot179GoodFortuneComponent>();
    }
  }
}

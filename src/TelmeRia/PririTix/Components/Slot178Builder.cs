/*
 * Builds this slot's component list on the multi-engine state machine builder. It first removes
 * the common wild activator and places a video deinit step ahead of the footer. Most added
 * components are then threaded in as chains, where each insert is anchored on the one placed just
 * before it. One chain starts at ReelsTouchAreaComponent and another at ScatterAnimationComponent.
 * Finally the mega and big win components are moved behind the free spin animation, with random
 * slot sounds placed after them.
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
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot178.Animation;
using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
using TelmeRia.Slot.Slot.Slot178.Denomination;
using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;
using TelmeRia.Slot.Slot.Slot178.Jackpot;
using TelmeRia.Slot.Slot.Slot178.Scatter;
using TelmeRia.Slot.SlotCommon;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// Closes the generic builder with Slot178BuilderModule.
    /// </summary>
    public class Slot178Builder: Slot178Builder<Slot178BuilderModule>
    {
        public Slot178Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
        {
        }
    }

  /// <summary>
  /// Kept generic so a module type deriving from Slot178BuilderModule can reuse the same component
  /// setup; new() lets the base create the module.
  /// </summary>
  public class Slot178Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : Slot178BuilderModule, new()
  {
    public Slot178Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      // Every edit below applies to the list the base builds here, so this call must stay first.
      base.AddComponentsInternal();

      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      // Trace: inserting the deinit component before FooterSoundComponent gives [Deinit,
      // FooterSound]. Moving FooterComponent after Deinit then gives [Deinit, Footer,
      // FooterSound], so footer still precedes its sound.
      Bootstrapper
        .InsertBefore<Slot178DeinitSlotVideosComponent, FooterSoundComponent>()
        .MoveAfter<FooterComponent, Slot178DeinitSlotVideosComponent>();

      // Each insert after the first in a run uses the previously inserted component as its anchor,
      // so the run ends up in the listed order. Moving or removing one call means rewiring the
      // next call's anchor. The second run, starting at ScatterAnimationComponent, ends with
      // MultiEngineDefaultReelEngineComponent.
      Bootstrapper
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
        .InsertAfter<Slot178StartSlotPopupsComponent, PopupEventSenderComponent>()
        .InsertAfter<Slot178SoundComponent, ReelsTouchAreaComponent>()
        .InsertAfter<CashIconsComponent, Slot178SoundComponent>()
        .InsertAfter<Slot178AnimReelEngineComponent, CashIconsComponent>()
        .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, Slot178AnimReelEngineComponent>()
        .InsertAfter<TotalWinAnimationComponent, MultiEngineStickyIconsDrawOrderComponent>()
        .InsertAfter<Slot137SoundComponent, TotalWinAnimationComponent>()
        .InsertAfter<Slot178FreeSpinsBgComponent, Slot137SoundComponent>()
        .InsertAfter<Slot178ReSpinStickyIconComponent, Slot178FreeSpinsBgComponent>()
        .InsertAfter<Slot178RegularAnimationIconComponent, Slot178ReSpinStickyIconComponent>()
        .InsertAfter<Slot178JackpotComponent, Slot178RegularAnimationIconComponent>()
        .InsertAfter<Slot178ScatterFeatureSelectorComponent, Slot178JackpotComponent>()
        .InsertAfter<Slot178DenominationPanelComponent, Slot178ScatterFeatureSelectorComponent>()
        .InsertAfter<Slot178ReferenceFliyngAnimationComponent, Slot178DenominationPanelComponent>()
        .InsertAfter<Slot178StaticReferenceAnimationComponent, Slot178ReferenceFliyngAnimationComponent>()
        .InsertAfter<Slot178ReferenceFrespinWildReplacerComponent, Slot178StaticReferenceAnimationComponent>()
        .InsertAfter<Slot170RespinCounterPanelComponent, ScatterAnimationComponent>()
        .InsertAfter<Slot170RespinSoundsComponent, Slot170RespinCounterPanelComponent>()
        .InsertAfter<Slot170FrameGlowEffect, Slot170RespinSoundsComponent>()
        .InsertAfter<MultiEngineDefaultReelEngineComponent, Slot170FrameGlowEffect>();

      // Order matters here: mega is moved first, and big is then anchored on mega's new spot. The
      // result is FreeSpinAnimation, MegaWin, BigWin.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, FreeSpinAnimationComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, ExtraWinsComponents.MegaWinComponent>();

      // This runs after the move, so random slot sounds follow big win at its new position:
      // FreeSpinAnimation, MegaWin, BigWin, RandomSlotSounds.
      Bootstrapper
        .InsertAfter<SlotCommon.RandomSlotSoundsComponent, ExtraWinsComponents.BigWinComponent>();
    }
  }
}

/*
 * Builds the ordered component list for machines 190 and 191 on top of the multi-engine
 * state-machine builder. The generic builder first runs the base pipeline. It then edits that
 * pipeline through one fluent chain on Bootstrapper, which removes, moves and inserts components
 * relative to anchor components. Most inserts anchor on the component placed by the call just
 * before them, so the chain lays down a few contiguous ordered runs. Slot191Builder runs the whole
 * Slot190 chain before its own edits, so it depends on the anchors that chain leaves in place.
 */
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.BootstrapperModules;
using TelmeRia.Slot.Slot.Slot190.InGameBonus;
using TelmeRia.Slot.Slot.Slot190.ProgressPanel;
using TelmeRia.Slot.Slot.Slot191;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.PririTix.Components;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot;

namespace TelmeRia.PririTix.Components
{
      /// <summary>
      /// Component pipeline for machine 190, shared through the type parameter so that Slot191 can
      /// reuse the same ordering with its own module type.
      /// </summary>
      public class Slot190Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : Slot190BuilderModule, new()
      {
            /// <summary>
            /// Does no setup of its own; the bootstrapper is passed to the base, and the pipeline
            /// is built later when AddComponentsInternal runs.
            /// </summary>
            public Slot190Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            /// <summary>
            /// In each call the first type argument is the component that is inserted or moved, and
            /// the second is its anchor. Most calls anchor on the component placed by the call
            /// before them, forming three runs: one from ScaleComponent to
            /// Slot190ProgressPanelComponent, one from FreeDoubleXpComponent to
            /// FooterEventSenderComponent, and one from ReelsTouchAreaComponent to
            /// FreeSpinAnimationComponent. Removing or reordering a call inside a run moves every
            /// later entry of that run with it. A new component placed mid-run needs the call after
            /// it re-anchored so the run stays ordered.
            /// </summary>
            protected override void AddComponentsInternal()
            {
                  // The base pipeline must be built first, because every Remove, Move and Insert
                  // below anchors on components that the base registers.
                  base.AddComponentsInternal();

                  // StartBonusComponent is removed here and inserted again further down, so that
                  // it lands after the in-game processor and decorator instead of at its base
                  // position.
                  Bootstrapper
                              .RemoveComponent<CommonWildActivatorComponent>()
                              .RemoveComponent<StartBonusComponent>()
                              .MoveBefore<FooterComponent, FooterSoundComponent>()
                              .MoveAfter<BetManagerComponent, FooterSoundComponent>()
                              .MoveAfter<LineRendererComponent, AnimRenderObjectComponent>()
                              .MoveAfter<ReelEngineComponentBase, DefaultIconModelComponent>()

                              .InsertAfter<MultiEngineDefaultReelEngineComponent, ReelEngineComponentBase>()
                              .InsertAfter<LandedIconComponent, ScaleComponent>()
                              .InsertAfter<MultiEngineLandedIconComponent, LandedIconComponent>()
                              .InsertAfter<CompositeLandingAnimatorComponent, MultiEngineLandedIconComponent>()
                              .InsertAfter<Slot190WildActivatorComponent, CompositeLandingAnimatorComponent>()
                              .InsertAfter<ShakeEffectBackgroundComponent, Slot190WildActivatorComponent>()
                              .InsertAfter<DustEffectComponent, ShakeEffectBackgroundComponent>()
                              .InsertAfter<Slot190ProgressPanelComponent, DustEffectComponent>()
                              .MoveAfter<ExperienceComponent, FreeDoubleXpComponent>()
                              .InsertAfter<Slot190EventSenderComponent, ExperienceComponent>()
                              .MoveAfter<FooterEventSenderComponent, Slot190EventSenderComponent>()
                              .InsertAfter<Slot190InGameProcessorFactoryComponent, ReelsTouchAreaComponent>()
                              .InsertAfter<Slot190AnimationStateControllerDecoratorComponent, Slot190InGameProcessorFactoryComponent>()
                              .InsertAfter<StartBonusComponent, Slot190AnimationStateControllerDecoratorComponent>()
                              .InsertAfter<MultiEngineStickyIconsDrawOrderComponent, StartBonusComponent>()
                              .InsertAfter<Slot190JackpotTooltipComponent, MultiEngineStickyIconsDrawOrderComponent>()
                              .InsertAfter<Slot190StickyIconComponent, Slot190JackpotTooltipComponent>()
                              .InsertAfter<TotalWinAnimationComponent, Slot190StickyIconComponent>()
                              .InsertAfter<Slot190SlotSwitcherComponent, TotalWinAnimationComponent>()
                              .InsertAfter<AdditionalFreeSpinsBgComponent, Slot190SlotSwitcherComponent>()
                              .InsertAfter<Slot190RespinBackgroundComponent, AdditionalFreeSpinsBgComponent>()
                              .InsertAfter<Slot190DimmedIconsComponent, Slot190RespinBackgroundComponent>()
                              .InsertAfter<Slot190JackpotComponent, Slot190DimmedIconsComponent>()
                              .InsertAfter<Slot190RespinCounterPanelComponent, Slot190JackpotComponent>()
                              .InsertAfter<Slot137SoundComponent, Slot190RespinCounterPanelComponent>()
                              .InsertAfter<WelcomeSoundComponent, Slot137SoundComponent>()
                              .InsertAfter<RandomSlotSoundsComponent, WelcomeSoundComponent>()
                              .InsertAfter<RectStackItemAnimationControllerFactoryComponent, RandomSlotSoundsComponent>()
                              .InsertAfter<Slot190LockItLinkComponent, RectStackItemAnimationControllerFactoryComponent>()
                              .MoveAfter<RegularSpinAnimationComponent, Slot190LockItLinkComponent>()
                              .MoveAfter<BonusAnimationComponent, RegularSpinAnimationComponent>()
                              .MoveAfter<ScatterAnimationComponent, BonusAnimationComponent>()
                              .MoveAfter<FreeSpinAnimationComponent, ScatterAnimationComponent>();
            }
      }

      /// <summary>
      /// Fixes the module type to Slot190BuilderModule, so machine 190 uses the generic pipeline
      /// unchanged.
      /// </summary>
      public class Slot190Builder : Slot190Builder<Slot190BuilderModule>
      {
            public Slot190Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }
      }

      /// <summary>
      /// Slot191 inherits the whole Slot190 pipeline and then changes only three things.
      /// </summary>
      public class Slot191Builder : Slot190Builder<Slot191BuilderModule>
      {
            /// <summary>
            /// Only the module type differs at construction. The Slot190 component chain runs
            /// unchanged through the inherited AddComponentsInternal.
            /// </summary>
            public Slot191Builder(SlotBootstrapper bootstrapper) : base(bootstrapper)
            {
            }

            protected override void AddComponentsInternal()
            {
                  // This runs after the Slot190 chain, so Slot190DimmedIconsComponent and
                  // Slot190LockItLinkComponent already exist as anchors.
                  base.AddComponentsInternal();

                  // The replacement happens after the Slot190 chain has already used
                  // Slot190DimmedIconsComponent as an anchor for Slot190JackpotComponent, so the
                  // order built there stays as it is. Slot124OrdinaryNudgingComponent is placed
                  // relative to FooterComponent after the base chain has moved the footer before
                  // FooterSoundComponent. The minigame anchors on Slot190LockItLinkComponent,
                  // which the base chain inserted and then used as the anchor for
                  // RegularSpinAnimationComponent.
                  Bootstrapper
                              .ReplaceComponent<Slot190DimmedIconsComponent, Slot191DimmedIconsComponent>()
                              .InsertBefore<Slot124OrdinaryNudgingComponent, FooterComponent>()
                              .InsertAfter<Slot191RespinFreeSpinScatterMinigameComponent, Slot190LockItLinkComponent>();
            }
      }
}

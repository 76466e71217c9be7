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
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot170.Animations;
using TelmeRia.Slot.Slot.Slot170.Respins;
using TelmeRia.Slot.Slot.Slot171.BreakingTiles;
using TelmeRia.Slot.Slot.Slot178;
using TelmeRia.Slot.Slot.Slot178.Animation;
using TelmeRia.Slot.Slot.Slot178.Animation.Reference;
using TelmeRia.Slot.Slot.Slot178.Denomination;
using TelmeRia.Slot.Slot.Slot178.Denomination.Popup;
using TelmeRia.Slot.Slot.Slot178.Jackpot;
using TelmeRia.Slot.Slot.Slot178.Scatter;
using TelmeRia.Slot.Slot.Slot179;
using TelmeRia.Slot.Slot.Slot179.GoodFortune;
using TelmeRia.Slot.Slot.Slot179.MonsterBook;
using TelmeRia.Slot.Slot.Slot179.Progressive;
using TelmeRia.Slot.Slot.Slot179.RandomWild;
using TelmeRia.Slot.Slot.Slot180;
using TelmeRia.Slot.Slot.Slot180.ProgressPanel;
using TelmeRia.Slot.Slot.Slot180.RandomFeatures;
using TelmeRia.Slot.Slot.Slot181;
using TelmeRia.Slot.Slot.Slot184;
using TelmeRia.Slot.Slot.Slot184.Jackpot;
using TelmeRia.Slot.Slot.Slot184.Progressive;
using TelmeRia.Slot.Slot.Slot184.Upgrade;
using TelmeRia.Slot.Slot.Slot184.WheelOfFortune;
using TelmeRia.Slot.Slot.Slot185;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;
using TelmeRia.Slot.Slot.Slot185.FarmMarket.Market;
using TelmeRia.Slot.Slot.Slot188;
using TelmeRia.Slot.Slot.Slot188.Bingo;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot189.Progressive;
using TelmeRia.Slot.Slot.Slot189.ScatterGame;
using TelmeRia.Slot.SlotCommon;
using ExtraWinsComponents = TelmeRia.Slot.ExtraWinsComponents;
using SlotCommon = TelmeRia.Slot.SlotCommon;

namespace TelmeRia.PririTix.Components
{
  /// <summary>
  /// T needs a parameterless constructor, so the base builder can create the module itself. Derived
  /// games reuse this pipeline by passing their own Slot178BuilderModule subtype.
  /// </summary>
  public class Slot178Builder<T> : MultiEngineGameStateMachineIocBuilder<T> where T : Slot178BuilderModule, new()
  {
    public Slot178Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // Every chain below names an anchor component, so that anchor must already be in the
      // pipeline when the call runs. This is why all changes come after the base call.
      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      // The insert has to run before the move, because the move anchors on the newly inserted
      // component. The result is the deinit component, then the footer, then the footer sound.
      Bootstrapper
        .InsertBefore<Slot178DeinitSlotVideosComponent, FooterSoundComponent>()
        .MoveAfter<FooterComponent, Slot178DeinitSlotVideosComponent>();

      // Each insert in this chain anchors on the component inserted just before it. Reordering or
      // removing one line breaks the anchor for the next. New runs start from four existing
      // anchors: ScaleComponent, PopupEventSenderComponent, ReelsTouchAreaComponent and
      // ScatterAnimationComponent.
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

      // MegaWin is moved first so that BigWin can be placed right behind it. Swapping these two
      // lines would leave BigWin with its anchor in the old position.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, FreeSpinAnimationComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, ExtraWinsComponents.MegaWinComponent>();

      // This anchors on BigWinComponent, so it has to follow the move above to land after the win
      // celebrations.
      Bootstrapper
        .InsertAfter<SlotCommon.RandomSlotSoundsComponent, ExtraWinsComponents.BigWinComponent>();
    }
  }

  public class Slot179Builder : MultiEngineGameStateMachineIocBuilder<Slot179BuilderModule>
  {
    public Slot179Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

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

  public class Slot180Builder : DynamicGameStateMachineIocBuilder<Slot180BuilderModule>
  {
    public Slot180Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      // The footer is moved ahead of its sound component, the same footer order the other dynamic
      // builders set.
      Bootstrapper.MoveBefore<FooterComponent, FooterSoundComponent>();
      Bootstrapper
        .RemoveComponent<AnticipatorsActivatorComponent>()
        .RemoveComponent<CommonWildActivatorComponent>();

      // This chain follows the same rule as the Slot178 chain: each insert anchors on the previous
      // one. Slot180LandedIconComponent sits between the shared landed-icon component and the
      // landing animator.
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

      // This anchors on Slot180ProgressPanelComponent, so it only works after the chain above has
      // inserted that panel. The win celebrations end up after all of this game's feature
      // components.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, Slot180ProgressPanelComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, ExtraWinsComponents.MegaWinComponent>();

      // This anchors on BigWinComponent after its move, so the tooltip and the sounds follow the
      // win celebrations.
      Bootstrapper
        .InsertAfter<Slot180TooltipComponent, ExtraWinsComponents.BigWinComponent>()
        .InsertAfter<Slot137SoundComponent, Slot180TooltipComponent>()
        .InsertAfter<Slot164WelcomeSoundComponent, Slot137SoundComponent>()
        .InsertAfter<SlotCommon.RandomSlotSoundsComponent, Slot164WelcomeSoundComponent>();
    }
  }

  /// <summary>
  /// This adds only this game's random sounds to the Slot167 pipeline. Everything else comes from
  /// the base builder.
  /// </summary>
  public class Slot181Builder : Slot167Builder<Slot181BuilderModule>
  {
    public Slot181Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      Bootstrapper
        .AddComponent<Slot181RandomSlotSoundsComponent>();
    }
  }

  public class Slot184Builder : DynamicGameStateMachineIocBuilder<Slot184BuilderModule>
  {
    public Slot184Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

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

  public class Slot185Builder : DynamicGameStateMachineIocBuilder<Slot185BuilderModule>
  {
    public Slot185Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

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

  /// <summary>
  /// The Slot171 pipeline is used unchanged with this game's module.
  /// </summary>
  public class Slot186Builder :Slot171Builder<Slot186BuilderModule>
  {
    public Slot186Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
  }

  public class Slot188Builder : DynamicGameStateMachineIocBuilder<Slot188BuilderModule>
  {
    public Slot188Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }

    protected override void AddComponentsInternal()
    {
      base.AddComponentsInternal();

      Bootstrapper.RemoveComponent<CommonWildActivatorComponent>();

      // Both Slot188 components go before IconEnumeratorComponent, with the dynamic icon component
      // ahead of the bingo component.
      Bootstrapper
        .MoveBefore<FooterComponent, FooterSoundComponent>()
        .InsertAfter<LandedIconComponent, ScaleComponent>()
        .InsertAfter<CompositeLandingAnimatorComponent, LandedIconComponent>()
        .InsertBefore<Slot188DynamicIconComponent, IconEnumeratorComponent>()
        .InsertBefore<Slot188BingoComponent, IconEnumeratorComponent>()
        .AddComponent<TotalWinAnimationComponent>()
        .AddComponent<Slot171TooltipComponent>()
        .AddComponent<Slot188WildReelComponent>()
        .AddComponent<WelcomeSoundComponent>()
        .AddComponent<RandomSlotSoundsComponent>()
        .AddComponent<AlternativeFreeSpinsBgSoundComponent>();

      // This anchors on Slot188BingoComponent, so it must run after the chain above has inserted
      // it. The jackpot then lands between the dynamic icon component and the bingo component.
      Bootstrapper.InsertBefore<Slot188JackpotComponent, Slot188BingoComponent>();
    }
  }

  /// <summary>
  /// This pins the generic builder to Slot189BuilderModule.
  /// </summary>
  public class Slot189Builder : Slot189Builder<Slot189BuilderModule>
  {
    public Slot189Builder(SlotBootstrapper bootstrapper) : base(bootstrapper) { }
  }

  /// <summary>
  /// This is the generic form that holds the pipeline. The non-generic Slot189Builder only fixes
  /// the module type, so other games can reuse this sequence with their own module.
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

      // Unlike Slot178, both win components here are moved after FreeSpinAnimationComponent
      // itself. The progressive component is also inserted after that same anchor. If each call
      // places its component directly after the anchor, the result is: progressive, sticky icons,
      // BigWin, then MegaWin.
      Bootstrapper
        .MoveAfter<ExtraWinsComponents.MegaWinComponent, FreeSpinAnimationComponent>()
        .MoveAfter<ExtraWinsComponents.BigWinComponent, FreeSpinAnimationComponent>()
        .InsertAfter<Slot189ProgressiveComponent, FreeSpinAnimationComponent>()
        .InsertAfter<Slot189StickyIconComponent, Slot189ProgressiveComponent>();
    }
  }
}

/*
 * Builds the stop sequence for a whole spin. For each reel it decides, from which reels show
 * anticipation icons, whether the next reel should speed up and wait longer, then chains one stop
 * action per reel. Build fills two arrays sized to the reel count and runs four passes in a fixed
 * order: mark icon reels, build parameters, link each reel to its predecessor, recompute delays.
 * Each pass reads what the earlier passes wrote. The landing-animation variant starts anticipation
 * after two icon reels, which need not be adjacent, adds a start-anticipation sound, and lengthens
 * delays to cover landing animations.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Actions.Stop {
  internal class SequentialAnticipatedSlotStopAction : BaseAction {
    protected readonly IReelEngine Engine;
    protected readonly List<List<int>> ViewReels;
    protected readonly ISpinConfig SpinConfig;
    protected readonly IAnticipationConfig AnticipationConfig;
    protected readonly IReelSoundModel Sounds;
    protected readonly IReelAnimationActivator AnticipatorActivators;
    /// <summary>
    /// One flag per reel, true when that reel's visible icons include any configured anticipation
    /// icon. CollectAnticipatedReels fills it, and it is reallocated on each Build.
    /// </summary>
    protected bool[] ReelsHasAnticipatedIcon;
    /// <summary>
    /// Per-reel stop parameters, indexed by reel. PrepareReelsData sets every entry before the
    /// later passes read neighbours at i - 1.
    /// </summary>
    protected SequentialAnticipatedReelStopParams[] ReelStopParamsList;

    /// <summary>
    /// Smallest number of icon reels needed before anticipation starts. The base check also
    /// requires those reels to run unbroken from reel 0, so with 1, any reel whose predecessors all
    /// hold icons qualifies.
    /// </summary>
    protected virtual int DefaultMinIconsCountForStartAnticipator => 1;

    public SequentialAnticipatedSlotStopAction(IReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig,
                                               IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators) {
      Engine                = engine;
      ViewReels             = viewReels;
      SpinConfig            = spinConfig;
      AnticipationConfig    = anticipationConfig;
      Sounds                = sounds;
      AnticipatorActivators = anticipatorActivators;
    }

    /// <summary>
    /// The arrays are rebuilt on every call. The passes below must keep this order: flags, then
    /// parameters, then neighbour links, then delays.
    /// </summary>
    protected override AbstractIntervalAction Build() {
      ReelsHasAnticipatedIcon = new bool[Engine.ReelConfig.ReelCount];
      ReelStopParamsList      = new SequentialAnticipatedReelStopParams[Engine.ReelConfig.ReelCount];

      CollectAnticipatedReels();
      PrepareReelsData();
      MakeSequentialAnticipatedReels();
      CalculateSpinStopDelays();

      return new SeriesAction(new List<AbstractIntervalAction> {
                                                                   new ReelStopSoundAction(Engine, Sounds.GetStopReelSound()),
                                                                   GetReelsStopAction(),
                                                                   new WaitForSlotStop(Engine),
                                                                   GetProcessSoundsAction(),
                              });
    }

    /// <summary>
    /// All per-reel actions go into one series, so reels stop strictly one after another. Each
    /// reel's delay therefore counts from the end of the previous reel's action, not from the start
    /// of the spin.
    /// </summary>
    protected virtual AbstractIntervalAction GetReelsStopAction() {
      List<AbstractIntervalAction> reelsStopActions = new List<AbstractIntervalAction>();
      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        SequentialAnticipatedReelStopParams parameters = ReelStopParamsList[i];
        reelsStopActions.Add(CreateReelStopAction(i, parameters));

        // Hide anticipators after delay
        reelsStopActions.Add(parameters.DisableAnticipatorAction);
      }
      return new SeriesAction(reelsStopActions);
    }

    protected virtual AbstractIntervalAction CreateReelStopAction(int reel, SequentialAnticipatedReelStopParams parameters) {
      return new SequentialAnticipatedSingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay, SpinConfig,
                                                           AnticipationConfig, Sounds, AnticipatorActivators, parameters.NeedAccelerateNextReel, parameters.NextReelHasAnticipatedIcon, parameters.PrevReelWasAnticipated);
    }

    protected virtual AbstractIntervalAction GetProcessSoundsAction() {
      return new SeriesAction(new StopSoundAction(Sounds.GetReelAccelerationSound()), new FadeStopSoundAction(Sounds.GetStartSpinSound()));
    }

    protected virtual SequentialAnticipatedReelStopParams CollectParams(int reel) {
      // Zero-length placeholder, returned as the reel's DisableAnticipatorAction in both branches.
      EmptyIntervalAction disableAnticipatorAction = new EmptyIntervalAction(0f);
      // When the spin config has anticipation off, every reel gets the plain stop delay, with no
      // acceleration and no anticipator.
      if (!SpinConfig.UseAnticipation) {
        return new SequentialAnticipatedReelStopParams(SpinConfig.SpinStopDelay, false, false, disableAnticipatorAction);
      }

      bool needAnticipation           = DoesReelNeedToBeAnticipated(reel);
      // For every reel after the first, CalculateSpinStopDelays later replaces this delay with one
      // based on the previous reel. Only reel 0 keeps it.
      int stopDelay                   = GetStopDelay(reel, needAnticipation);
      bool showAnticipator            = needAnticipation;
      bool needAccelerateNextReel     = needAnticipation;

      SequentialAnticipatedReelStopParams parameters = new SequentialAnticipatedReelStopParams(stopDelay, showAnticipator, needAccelerateNextReel, disableAnticipatorAction);

      parameters.NeedAccelerateNextReel   = needAnticipation;
      parameters.CurrentReelHasAnticipatedIcon = ReelsHasAnticipatedIcon[reel];
      // Check next reel contains any anticipated icon
      if (parameters.NeedAccelerateNextReel) {
        // The last reel has no successor, so -1 makes the check below skip it and
        // NextReelHasAnticipatedIcon stays unset. reel + 1 is always at least 1, so > 0 accepts
        // every real successor.
        int nextReelIndex             = (reel < Engine.ReelConfig.ReelCount - 1) ? reel + 1 : -1;
        if (nextReelIndex > 0) {
          parameters.NextReelHasAnticipatedIcon = ReelsHasAnticipatedIcon[nextReelIndex];
        }
      }
      return parameters;
    }

    protected virtual int GetStopDelay(int reel, bool needAnticipation) {
      int stopDelay = SpinConfig.SpinStopDelay;

      if (needAnticipation) {
        stopDelay = AnticipationConfig.ContinueDurationAnticipating;

        if (reel == 0) {
          //первый барабан крутится со "стандартной" задержкой, независимо от того сколько антиципейтов на барабане
          stopDelay = SpinConfig.SpinStopDelay;
        }
      }
      return stopDelay;
    }

    /// <summary>
    /// Counts reels 0..reel in tcount and, in count, how many of them hold an icon. Returns true
    /// only when all of them do and there are at least DefaultMinIconsCountForStartAnticipator.
    /// Example with icons on reels 0 and 1 only: reels 0 and 1 give true, reel 2 gives false, and
    /// reel 3 gives false even if it holds an icon, because reel 2 broke the run.
    /// </summary>
    protected virtual bool DoesReelNeedToBeAnticipated(int reel) {
      int tcount = 0;
      int count  = 0;

      for (int i = 0; i <= reel && i < ReelsHasAnticipatedIcon.Length; i++) {
        tcount++;

        if (ReelsHasAnticipatedIcon[i]) {
          count++;
        }
      }
      return count == tcount && !(count < DefaultMinIconsCountForStartAnticipator);
    }

    protected virtual void CollectAnticipatedReels() {
      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        ReelsHasAnticipatedIcon[i] = ReelContainsAnticipatorIcon(i);
      }
    }

    /// <summary>
    /// Only the visible icons are checked, the ViewReels column for this reel.
    /// </summary>
    protected virtual bool ReelContainsAnticipatorIcon(int reelIndex) {
      int[] anticipatorIds = GetAnticipationIcons();
      return ReelsProbe.HasIntersection(ViewReels[reelIndex], anticipatorIds);
    }

    protected virtual int[] GetAnticipationIcons() {
      return AnticipationConfig.AnticipationIcons;
    }

    protected virtual void PrepareReelsData() {
      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        SequentialAnticipatedReelStopParams parameters = CollectParams(i);
        ReelStopParamsList[i] = parameters;
      }
    }

    /// <summary>
    /// Copies each previous reel's acceleration flag onto the following reel, so that reel hides
    /// the anticipators the previous one showed. Reel 0 has no predecessor and is left as built.
    /// </summary>
    protected virtual void MakeSequentialAnticipatedReels() {
      for (int i = Engine.ReelConfig.ReelCount - 1; i > 0; i--) {
        SequentialAnticipatedReelStopParams parameters     = ReelStopParamsList[i];
        SequentialAnticipatedReelStopParams prevParameters = ReelStopParamsList[i - 1];
        parameters.PrevReelWasAnticipated               = prevParameters.NeedAccelerateNextReel;
      }
    }

    /// <summary>
    /// Reel i waits ContinueDurationAnticipating when reel i - 1 accelerated it, and SpinStopDelay
    /// otherwise; reel 0 keeps the delay from CollectParams. Example: acceleration flags true,
    /// true, false on reels 0 to 2 give reels 1 and 2 the anticipating duration and reel 3 the
    /// plain delay.
    /// </summary>
    protected virtual void CalculateSpinStopDelays() {
      for (int i = Engine.ReelConfig.ReelCount - 1; i > 0; i--) {
        SequentialAnticipatedReelStopParams parameters = ReelStopParamsList[i];
        if (ReelStopParamsList[i - 1].NeedAccelerateNextReel) {
          parameters.Delay = AnticipationConfig.ContinueDurationAnticipating;
        }
        else {
          parameters.Delay = SpinConfig.SpinStopDelay;
        }
      }
    }
  }

  internal class SequentialAnticipatedSlotStopActionWithLandingAnimation : SequentialAnticipatedSlotStopAction {
    protected readonly int _engineIndex;
    protected readonly IList<ILandingAnimator> _landingAnimators;
    protected readonly bool _isUseAnticipation;
    protected readonly ISoundPlayerWrapper _startAnticipationSound;

    /// <summary>
    /// Two icon reels are needed here, and the override below drops the unbroken-run rule.
    /// </summary>
    protected override int DefaultMinIconsCountForStartAnticipator => 2;

    public SequentialAnticipatedSlotStopActionWithLandingAnimation(int engineIndex, IReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
      IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator, IList<ILandingAnimator> landingAnimators,
      bool isUseAnticipation = true, ISoundPlayerWrapper startAnticipationSound = null) : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator) {
      _engineIndex          = engineIndex;
      _landingAnimators     = landingAnimators;
      _isUseAnticipation    = isUseAnticipation;
      _startAnticipationSound = startAnticipationSound;
    }

    /// <summary>
    /// True once at least two of reels 0..reel hold icons. The count never falls, so every later
    /// reel also qualifies. Example: icons on reels 0 and 2 of five give false, false, true, true,
    /// true.
    /// </summary>
    protected override bool DoesReelNeedToBeAnticipated(int reel) {
      return GetAnticipatorCounter(reel) >= DefaultMinIconsCountForStartAnticipator;
    }

    protected int GetAnticipatorCounter(int reel) {
      int counter = 0;

      for (int i = 0; i <= reel && i < ReelsHasAnticipatedIcon.Length; i++) {
        if (ReelsHasAnticipatedIcon[i]) {
          counter++;
        }
      }
      return counter;
    }

    /// <summary>
    /// Adds the start-anticipation sound once, right after the first reel whose parameters show an
    /// anticipator. If it was started, it is stopped after the last reel's actions.
    /// </summary>
    protected override AbstractIntervalAction GetReelsStopAction() {
      bool startAnticipationPlaying = false;

      List<AbstractIntervalAction> reelsStopActions = new List<AbstractIntervalAction>();
      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        SequentialAnticipatedReelStopParams parameters = ReelStopParamsList[i];

        reelsStopActions.Add(CreateReelStopAction(i, parameters));
        if (parameters.ShowAnticipator && !startAnticipationPlaying) {
          reelsStopActions.Add(new PlaySoundAction(_startAnticipationSound));
          startAnticipationPlaying = true;
        }

        reelsStopActions.Add(parameters.DisableAnticipatorAction);
      }

      if (startAnticipationPlaying) {
        reelsStopActions.Add(new StopSoundAction(_startAnticipationSound));
      }

      return new SeriesAction(reelsStopActions);
    }

    /// <summary>
    /// Runs the base sound cleanup first, then stops the anticipator sound of every reel, each
    /// looked up with 0 as its second argument.
    /// </summary>
    protected override AbstractIntervalAction GetProcessSoundsAction() {
      List<AbstractIntervalAction> stopSoundActions = new List<AbstractIntervalAction>();

      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        stopSoundActions.Add(new StopSoundAction(Sounds.GetAnticipatorSound(i, 0)));
      }

      SeriesAction stopSoundsAction = new SeriesAction(stopSoundActions);

      return new SeriesAction(base.GetProcessSoundsAction(), stopSoundsAction);
    }

    protected override AbstractIntervalAction CreateReelStopAction(int reel, SequentialAnticipatedReelStopParams parameters) {
      return new SequentialAnticipatedSingleReelStopActionWithLandingAnimation(Engine, reel, ViewReels[reel], parameters.Delay, SpinConfig, AnticipationConfig,
        Sounds, AnticipatorActivators, parameters.NeedAccelerateNextReel, parameters.NextReelHasAnticipatedIcon, parameters.PrevReelWasAnticipated);
    }

    /// <summary>
    /// Anticipation needs both this flag and SpinConfig.UseAnticipation, which the base checks.
    /// With this flag off, every reel gets the plain delay.
    /// </summary>
    protected override SequentialAnticipatedReelStopParams CollectParams(int reel) {
      if (_isUseAnticipation)
        return base.CollectParams(reel);
      return new SequentialAnticipatedReelStopParams(SpinConfig.SpinStopDelay, false, false, new EmptyIntervalAction(0f));
    }


    /// <summary>
    /// Returns the longest delay any landing animator asks for on this reel. LINQ Max throws
    /// InvalidOperationException when the list is empty.
    /// </summary>
    protected virtual int GetLandingDelayForReel(int engineIndex, int reelIndex) {
      return _landingAnimators.Max(x => x.GetDelayForReel(engineIndex, reelIndex));
    }


    /// <summary>
    /// Runs the base delays first, then raises each reel's delay, reel 0 included, to its landing
    /// delay when that is longer. Example: a base of 300 against a landing delay of 500 becomes
    /// 500, while a landing delay of 200 leaves 300.
    /// </summary>
    protected override void CalculateSpinStopDelays() {
      base.CalculateSpinStopDelays();

      for (int i = 0; i < Engine.ReelConfig.ReelCount; i++) {
        int landingDelay = GetLandingDelayForReel(_engineIndex, i);
        SequentialAnticipatedReelStopParams parameters = ReelStopParamsList[i];
        if (landingDelay > parameters.Delay) {
          parameters.Delay = landingDelay;
        }
      }
    }
  }
}

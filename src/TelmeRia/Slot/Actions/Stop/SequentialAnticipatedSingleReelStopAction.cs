/*
 * Builds the stop sequence for one reel: wait the given delay, stop the reel, then either hand
 * anticipation on to the next reel or settle the spin speed. When the next reel must be
 * accelerated, it hides this reel's anticipators once the reel has stopped. It then shows
 * anticipators for the next reel, per anticipation icon configured for that reel, while the
 * acceleration sound plays and velocity changes to the anticipated speed. Otherwise it hides
 * anticipators left by the previous reel, if any, and sets the normal speed at once. The
 * landing-animation variant shows the highlight and plays the sound without checking the reel's
 * icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.Stop {
  public class SequentialAnticipatedSingleReelStopAction : BaseAction {
    protected readonly IReelEngine _engine;
    protected readonly int _reelId;
    protected readonly IEnumerable<int> _iconsOnReel;
    protected readonly int _stopDelay;
    protected readonly ISpinConfig _spinConfig;
    protected readonly IAnticipationConfig _config;
    protected readonly IReelSoundModel _sounds;
    protected readonly IReelAnimationActivator _anticipatorActivators;

    /// <summary>
    /// True when stopping this reel should start anticipation on the following reel. It picks the
    /// branch in Build and the reel GetAnticipatedReelIndex returns.
    /// </summary>
    protected readonly bool _needStartAnticipatorOnNextReel;
    protected readonly bool _nextReelHasAnticipatedIcon;
    protected readonly bool _prevReelWasAnticipated;

    public SequentialAnticipatedSingleReelStopAction(IReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay,
                                                     ISpinConfig spinConfig, IAnticipationConfig config, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators,
                                                     bool needStartAnticipatorOnNextReel, bool nextReelHasAnticipatedIcon, bool prevReelWasAnticipated) {
      _engine                       = engine;
      _reelId                       = reelId;
      _iconsOnReel                  = iconsOnReel;
      _stopDelay                    = stopDelay;
      _spinConfig                   = spinConfig;
      _config                       = config;
      _sounds                       = sounds;
      _anticipatorActivators        = anticipatorActivators;
      _needStartAnticipatorOnNextReel = needStartAnticipatorOnNextReel;
      _nextReelHasAnticipatedIcon     = nextReelHasAnticipatedIcon;
      _prevReelWasAnticipated         = prevReelWasAnticipated;
    }

    protected override AbstractIntervalAction Build() {
      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

      DelayAction delayAction            = new DelayAction(_stopDelay);
      actions.Add((AbstractIntervalAction) delayAction);

      ReelStopAction reelStopAction = new ReelStopAction(_engine, _reelId, _iconsOnReel);
      actions.Add((AbstractIntervalAction)reelStopAction);
      if (_needStartAnticipatorOnNextReel) {
        // Hide anticipators after delay
        actions.Add(GetHideAnticipatorsAction());

        List<AbstractIntervalAction> showAnticipatorsActions = new List<AbstractIntervalAction>();
        // The target reel is the same on every pass, and it is -1 for the last reel, which skips
        // all entries. An entry is used only when its AnticipationReels row lists that reel.
        for (int i = 0; i < _config.AnticipationIcons.Length; i++) {
          int reelIndex = GetAnticipatedReelIndex();
          if (reelIndex < 0) {
            continue;
          }
          int[] anticipatorsReels = _config.AnticipationReels[i];
          if (!anticipatorsReels.Contains(reelIndex)) {
            continue;
          }
          // reelIndex is the next reel, while ShowAnticipator checks the icon against this reel's
          // own icons.
          showAnticipatorsActions.AddRange(ShowAnticipator(i, reelIndex));
        }
        ParallelInterval showAnticipatorsAction = new ParallelInterval(showAnticipatorsActions);

        Vector2D reelVelocity                                 = new Vector2D(0, _config.AnticipatedSpinSpeed);
        // An acceleration sound that is already playing is stopped first and then started again
        // below, so it restarts with this reel.
        StopSoundAction spinSpeedChangeSound                   = new StopSoundAction(_sounds.GetReelAccelerationSound());
        actions.Add((AbstractIntervalAction) spinSpeedChangeSound);
        PlaySoundAction sound                                 = new PlaySoundAction(_sounds.GetReelAccelerationSound());
        AbstractIntervalAction changeVelocityFromReelAction   = GetChangeVelocityFromReelAction(_engine, _reelId, reelVelocity, _config.AcceleratedDuration);
        // The sound and the velocity change run together, and both run alongside the anticipator
        // highlights.
        ParallelInterval sndVel                               = new ParallelInterval(sound, changeVelocityFromReelAction);
        ParallelInterval showAnticipatorsAnim                 = new ParallelInterval(showAnticipatorsAction, sndVel);

        actions.Add(showAnticipatorsAnim);
      }
      else {
        // Hide previous reel anticipators
        if (_prevReelWasAnticipated) {
          actions.Add(GetHideAnticipatorsAction());
        }

        Vector2D reelVelocity                                 = new Vector2D(0, _spinConfig.SpinSpeed);
        StopSoundAction spinSpeedChangeSound                   = new StopSoundAction(_sounds.GetReelAccelerationSound());
        actions.Add((AbstractIntervalAction) spinSpeedChangeSound);

        // Duration 0 sets the normal spin speed at once instead of easing to it.
        AbstractIntervalAction changeVelocityFromReelAction   = GetChangeVelocityFromReelAction(_engine, _reelId, reelVelocity, 0);
        actions.Add(changeVelocityFromReelAction);
      }

      return new SeriesAction(actions);
    }

    protected virtual AbstractIntervalAction GetChangeVelocityFromReelAction(
        IReelEngine engine, int reelId, Vector2D newVelocity, int duration) {
      return new ChangeVelocityFromReelAction(engine, reelId, newVelocity, duration);
    }

    /// <summary>
    /// Returns an empty list when this reel's icons lack the icon, so neither highlight nor sound
    /// is added. The sound goes through ReelDirectionChangeSoundAction and is added only when the
    /// next reel holds an anticipation icon.
    /// </summary>
    protected virtual IEnumerable<AbstractIntervalAction> ShowAnticipator(int index, int reel) {
      List<AbstractIntervalAction> anticipators = new List<AbstractIntervalAction>();

      int anticipatedIconId = _config.AnticipationIcons[index];
      if (!_iconsOnReel.Contains(anticipatedIconId)) {
        return anticipators;
      }

      anticipators.Add(GetShowAnticipatorAction(index, anticipatedIconId, reel));

      if (_nextReelHasAnticipatedIcon) {
        ReelDirectionChangeSoundAction anticipatorSound = new ReelDirectionChangeSoundAction(_engine, _sounds.GetAnticipatorSound(reel, anticipatedIconId));
        anticipators.Add(anticipatorSound);
      }

      return anticipators;
    }

    protected virtual AbstractIntervalAction GetShowAnticipatorAction(int anticipatorId, int anticipatorIconId, int reel) {
      // The first matching row is used. An icon not on the reel (the landing-animation variant shows
      // its highlight anyway) takes row 0, the row the hide uses.
      int iconPosition = Math.Max(0, _iconsOnReel.ToList().IndexOf(anticipatorIconId));
      return new FuncIntervalAction(() => { _anticipatorActivators.Start(reel, iconPosition, anticipatorIconId, anticipatorId); }, true);
    }

    /// <summary>
    /// Waits for this reel to stop, then stops each anticipation icon's activator on this reel at
    /// row 0, in config order.
    /// </summary>
    protected virtual AbstractIntervalAction GetHideAnticipatorsAction() {
      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();

      WaitForReelStop waitForReelStop = new WaitForReelStop(_engine, _reelId);
      actions.Add(waitForReelStop);

      for (int i = 0; i < _config.AnticipationIcons.Length; i++) {
        int anticipatedIconId   = _config.AnticipationIcons[i];
        // A C# for loop shares one variable across iterations. Each lambda needs its own copy of
        // i, or all of them would see the final value.
        int ind                 = i;
        FuncIntervalAction hideAnticipator = new FuncIntervalAction(() => { _anticipatorActivators.Stop(_reelId, 0, anticipatedIconId, ind); }, true);
        actions.Add(hideAnticipator);
      }

      return new SeriesAction(actions);
    }

    /// <summary>
    /// With acceleration the target is the next reel, or -1 for the last reel; otherwise it is this
    /// reel. Example with 5 reels: reel 2 gives 3 and reel 4 gives -1.
    /// </summary>
    protected virtual int GetAnticipatedReelIndex() {
      return _needStartAnticipatorOnNextReel ? (_reelId < _engine.ReelConfig.ReelCount - 1 ? _reelId + 1 : -1) : _reelId;
    }
  }

  public class SequentialAnticipatedSingleReelStopActionWithLandingAnimation : SequentialAnticipatedSingleReelStopAction {
    public SequentialAnticipatedSingleReelStopActionWithLandingAnimation(IReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay,
      ISpinConfig spinConfig, IAnticipationConfig config, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators,
      bool needStartAnticipatorOnNextReel, bool nextReelHasAnticipatedIcon, bool prevReelWasAnticipated) :
        base(engine, reelId, iconsOnReel, stopDelay, spinConfig, config, sounds, anticipatorActivators, needStartAnticipatorOnNextReel, nextReelHasAnticipatedIcon, prevReelWasAnticipated) {}

    /// <summary>
    /// Unlike the base, this shows the highlight even when this reel lacks the icon, and
    /// GetShowAnticipatorAction then falls back to row 0. It also always plays the anticipator
    /// sound directly.
    /// </summary>
    protected override IEnumerable<AbstractIntervalAction> ShowAnticipator(int index, int reel) {
      List<AbstractIntervalAction> anticipators = new List<AbstractIntervalAction>();

      int anticipatedIconId = _config.AnticipationIcons[index];
      anticipators.Add(GetShowAnticipatorAction(index, anticipatedIconId, reel));
      // Need to show anticipator
      PlaySoundAction anticipatorSound = new PlaySoundAction(_sounds.GetAnticipatorSound(reel, anticipatedIconId));
      anticipators.Add(anticipatorSound);
      return anticipators;
    }
  }
}

/*
 * Stops one reel after a delay and can then highlight anticipation icons on it and speed it up,
 * all in one series. With anticipation shown, it waits for the reel to stop; then, for each
 * configured anticipation icon visible on the reel, it starts the icon's activator and plays its
 * sound. With acceleration, it then plays the acceleration sound and changes velocity to the
 * anticipated speed over the accelerated duration.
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
  public class SingleReelStopAction : BaseAction {
    protected readonly ReelEngine _engine;
    protected readonly int _reelId;
    protected readonly IList<int> _iconsOnReel;
    protected readonly int _stopDelay;
    protected readonly bool _showAnticipation;
    protected readonly IAnticipationConfig _config;
    protected readonly bool _accelerateReel;
    protected readonly IReelSoundModel _sounds;
    protected readonly IReelAnimationActivator _anticipatorActivator;

    internal SingleReelStopAction(ReelEngine engine, int reelId, IList<int> iconsOnReel, int stopDelay,
                                  bool showAnticipation, IAnticipationConfig config, bool accelerateReel, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator) {
      _engine               = engine;
      _reelId               = reelId;
      _iconsOnReel          = iconsOnReel;
      _stopDelay            = stopDelay;
      _showAnticipation     = showAnticipation;
      _config               = config;
      _accelerateReel       = accelerateReel;
      _sounds               = sounds;
      _anticipatorActivator = anticipatorActivator;
    }

    protected override AbstractIntervalAction Build() {
      List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
      actions.Add(new DelayAction(_stopDelay));
      actions.Add(new ReelStopAction(_engine, _reelId, _iconsOnReel));

      // Waiting here makes the highlights appear only after the reel has stopped.
      if (_showAnticipation) {
        actions.Add(new WaitForReelStop(_engine, _reelId));

        for (int i = 0; i < _config.AnticipationIcons.Length; i++) {
          actions.AddRange(ShowAnticipator(i));
        }
      }

      // Acceleration does not depend on the anticipation flag, and it runs after any highlights.
      if (_accelerateReel) {
        actions.Add(new PlaySoundAction(_sounds.GetReelAccelerationSound()));
        actions.Add(GetChangeVelocityFromReelAction());
      }

      return new SeriesAction(actions);
    }

    protected virtual AbstractIntervalAction GetChangeVelocityFromReelAction() {
      Vector2D newVelocity = new Vector2D(0, _config.AnticipatedSpinSpeed);
      return new ChangeVelocityFromReelAction(_engine, _reelId, newVelocity, _config.AcceleratedDuration);
    }

    /// <summary>
    /// Adds nothing when the icon is absent. Otherwise the start uses the first row that holds the
    /// icon.
    /// </summary>
    protected virtual IEnumerable<AbstractIntervalAction> ShowAnticipator(int index) {
      List<AbstractIntervalAction> anticipators = new List<AbstractIntervalAction>();

      int anticipatedIconId = _config.AnticipationIcons[index];
      if (!_iconsOnReel.Contains(anticipatedIconId)) {
        return anticipators;
      }

      int iconPosition = _iconsOnReel.IndexOf(anticipatedIconId);
      anticipators.Add(new FuncIntervalAction(() => {
                                                // This check runs when the action plays, so a null
                                                // activator skips only the highlight.
                                                if (_anticipatorActivator == null) { return; }

                                                // Start is called only when the reel list of this
                                                // entry contains this reel.
                                                if (Array.IndexOf(_config.AnticipationReels[index], _reelId) != -1) {
                                                  _anticipatorActivator.Start(_reelId, iconPosition, anticipatedIconId, index);
                                                }
                                              }, true));
      // The sound is added outside the reel-list check, so it plays whenever the icon is on the
      // reel. It is looked up by the icon's config index.
      anticipators.Add(new PlaySoundAction(_sounds.GetAnticipatorSound(_reelId, index)));
      return anticipators;
    }
  }
}

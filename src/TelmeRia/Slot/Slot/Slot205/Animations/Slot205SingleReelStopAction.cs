/*
 * Adapts the single reel stop for Slot205 so that the anticipator and its sound always target reel
 * 3, whichever reel triggers them. Reels also end the anticipation after landing unless they are
 * showing it themselves.
 */
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions.Interval;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.Actions.Anticipators;

namespace TelmeRia.Slot.Slot.Slot205.Animations
{
    internal class Slot205SingleReelStopAction : SingleReelStopAction {
        public Slot205SingleReelStopAction(int reelId, ReelEngine engine, IList<int> iconsOnReel, IAnticipationConfig config,
            int stopDelay, bool showAnticipation, bool accelerateReel,
            IReelAnimationActivator anticipatorActivator, IReelSoundModel sounds)
            : base(engine, reelId, iconsOnReel, stopDelay, showAnticipation, config,
                accelerateReel, sounds, anticipatorActivator) {
        }

        protected override AbstractIntervalAction Build() {
            var baseAction = base.Build();
            // Only a reel other than 3 that shows anticipation keeps it running. For example, reel
            // 2 with anticipation returns the base action alone, while reel 3, or reel 1 without
            // anticipation, appends StopAnticipationAction.
            if (_reelId != 3 && _showAnticipation)
            {
                return baseAction;
            }

            var action = new StopAnticipationAction(_engine, _anticipatorActivator, _config);
            return new SequenceInterval(baseAction, action);
        }

        protected override IEnumerable<AbstractIntervalAction> ShowAnticipator(int index)
        {
            var anticipatedIconId = _config.AnticipationIcons[index];
            return new List<AbstractIntervalAction>
            {
                new Monosyne.Actions.FuncIntervalAction(() =>
                {
                    // Skips starting when no activator exists or when reel 3 is not configured for
                    // this anticipation icon; the sound below is still played.
                    if (_anticipatorActivator == null || !_config.AnticipationReels[index].Contains(3))
                    {
                        return;
                    }
                    _anticipatorActivator.Start(3, -1, anticipatedIconId, index);
                }, true),
                new PlaySoundAction(_sounds.GetAnticipatorSound(3, index))
            };
        }
    }
}

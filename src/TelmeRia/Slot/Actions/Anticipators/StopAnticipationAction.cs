/*
 * Builds an action that, when played, calls Stop on the anticipator activator for every configured
 * pair of reel and anticipation icon.
 */
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.Actions.Anticipators
{
    /// <summary>
    /// Stops every anticipator on the reels configured for it (the previous spin's highlights).
    /// </summary>
    public class StopAnticipationAction : BaseAction
    {
        private readonly ReelEngine _engine;
        private readonly IReelAnimationActivator _anticipatorActivator;
        private readonly IAnticipationConfig _config;

        public StopAnticipationAction(ReelEngine engine, IReelAnimationActivator anticipatorActivator, IAnticipationConfig config)
        {
            _engine = engine;
            _anticipatorActivator = anticipatorActivator;
            _config = config;
        }

        protected override AbstractIntervalAction Build()
        {
            return new FuncIntervalAction(() =>
            {
                // With no activator, the action finishes without doing anything.
                if (_anticipatorActivator == null)
                {
                    return;
                }
                // AnticipationReels[i] lists the reels for AnticipationIcons[i], so it needs at
                // least as many entries as AnticipationIcons. For example, with icons [7, 9],
                // reels [[2, 3], [4]] and five reels, the calls are Stop(2, 0, 7, 0), Stop(3, 0,
                // 7, 0) and Stop(4, 0, 9, 1).
                for (int reel = 0; reel < _engine.ReelConfig.ReelCount; reel++)
                {
                    for (int i = 0; i < _config.AnticipationIcons.Length; i++)
                    {
                        if (_config.AnticipationReels[i].Contains(reel))
                        {
                            _anticipatorActivator.Stop(reel, 0, _config.AnticipationIcons[i], i);
                        }
                    }
                }
            });
        }
    }
}

/*
 * Stops one reel after a fixed wait. It waits stopDelay and then runs a ReelStopAction that lands
 * the reel on the given icons, with no anticipation step in between.
 */
using System.Collections.Generic;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Stop;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorSingleReelStopAction : BaseAction
    {
        private readonly ReelEngine _engine;
        private readonly int _reelId;
        private readonly IList<int> _iconsOnReel;
        private readonly int _stopDelay;
        private readonly IAnticipationConfig _config;


        internal NonAnticipatorSingleReelStopAction(
            ReelEngine engine, int reelId, IList<int> iconsOnReel, int stopDelay)
        {
            _engine = engine;
            _reelId = reelId;
            _iconsOnReel = iconsOnReel;
            _stopDelay = stopDelay;
        }

        /// <summary>
        /// Series of two steps: wait _stopDelay, then stop reel _reelId on _iconsOnReel. A delay of
        /// 0 still passes through the DelayAction step.
        /// </summary>
        protected override AbstractIntervalAction Build()
        {
            return new SeriesAction(
                new AbstractIntervalAction[]
                {
                    new DelayAction(_stopDelay),
                    new ReelStopAction(_engine, _reelId, _iconsOnReel)
                });
        }
    }
}

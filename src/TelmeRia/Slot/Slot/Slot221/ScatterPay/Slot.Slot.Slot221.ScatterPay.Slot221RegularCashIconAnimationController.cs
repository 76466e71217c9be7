/*
 * Animates cash icons reel by reel. On each reel, every group that has icons there gets its own
 * animation, and those run in parallel. The reels then play one after another.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221.ScatterPay
{
    public class Slot221RegularCashIconAnimationController : ISlot221CashIconAnimationController
    {
        private readonly IReelEngine _reelEngine;

        public Slot221RegularCashIconAnimationController(IReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
        }

        public AbstractIntervalAction CreateAnimation(IList<Slot221CashIconAnimationModel> iconsData)
        {
            var actions = new List<AbstractIntervalAction>();
            for (int reelId = 0; reelId < _reelEngine.ReelConfig.ReelCount; reelId++)
            {
                var reelActions = new List<AbstractIntervalAction>();
                foreach (var icon in iconsData)
                {
                    var iconsOnReel = icon.GetIconsOnReel(reelId);
                    // A group absent from this reel adds no step.
                    if (iconsOnReel.Count == 0)
                    {
                        continue;
                    }
                    var animation = _reelEngine.GetIconAnimation(iconsOnReel);
                    reelActions.Add(animation);
                }

                // Reels with no icons are skipped entirely. For example, icons only on reels 0 and
                // 3 out of 5 produce two steps, and empty input produces an empty sequence.
                if (reelActions.Count != 0)
                {
                    actions.Add(new ParallelInterval(reelActions));
                }
            }

            return new SequenceInterval(actions);
        }
    }
}

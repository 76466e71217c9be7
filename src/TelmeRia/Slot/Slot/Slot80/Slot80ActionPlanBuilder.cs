/*
 * Adjusts the icon grid before the regular win-line animations are built. Each cell whose id is in
 * SURPRISE_ICONS_INDEXES is shifted by SURPRISE_WILDS_OFFSET, and then the base builder runs on
 * the changed grid. The constructor only forwards its arguments to the base builder.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Core;
    using TelmeRia.Core.AnimationActivators;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.BaseGame.Config;
    using TelmeRia.Core.Icons;
    using TelmeRia.Core.Lines;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.ReelsSceneObjects;
    using TelmeRia.Core.Sounds;
    using Monosyne.Actions.Interval;
    using ReelsEngine;
    using System.Collections;

    internal class Slot80ActionPlanBuilder : BaseActionPlanBuilder
    {
        public Slot80ActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator)
            : base(
                engine,
                lineModel,
                lineRenderer,
                animationName,
                anticipatorActivator,
                wildActivator,
                featureActivator,
                wildIcons,
                wildEnumerator)
        {
        }

        public override AbstractIntervalAction BuildRegularLineAnimation(
            List<Line> winLines,
            List<List<int>> viewReels,
            ISpinConfig config,
            IReelSoundModel sounds)
        {
            // Runs first so the base animation sees the shifted ids. The change is made in place
            // on viewReels, so the caller's grid keeps the shifted ids after this returns.
            PrepareReelIcons(viewReels);
            return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
        }

        private void PrepareReelIcons(List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    // Example: an id of 12 becomes 12 + 9 = 21. Shifted ids 20 to 23 are outside
                    // SURPRISE_ICONS_INDEXES, so a second pass over the same grid leaves them as
                    // they are.
                    if (Slot80Constants.SURPRISE_ICONS_INDEXES.Contains(viewReels[i][j]))
                    {
                        viewReels[i][j] += Slot80Constants.SURPRISE_WILDS_OFFSET;
                    }
                }
            }
        }
    }
}

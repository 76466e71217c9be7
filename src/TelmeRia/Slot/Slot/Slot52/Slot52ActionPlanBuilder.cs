/*
 * Adjusts how wins and wild animations are staged on the reels for this slot by overriding two
 * hooks of the shared action plan builder. ContainsReel widens the base test so that a reel
 * showing icon id 14 anywhere counts as involved. StartAdditionalWildAnimation asks the reel
 * engine to substitute entity 25 wherever a high icon id is visible. Both methods read the visible
 * grid as a list of reels, each a list of icon ids indexed by position.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Actions.Gambles;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot52
{
    internal class Slot52ActionPlanBuilder : BaseActionPlanBuilder
    {
        public Slot52ActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName, IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
        }

        /// <summary>
        /// The base answer is computed first in every case. The method returns true as soon as id
        /// 14, which Slot52SlotParams lists among its wild icons, appears at any position of the
        /// reel. Otherwise it returns the base answer.
        /// </summary>
        protected override bool ContainsReel(List<Line> winLines, List<List<int>> viewReels, int reel, List<int> wildIndexes)
        {
            var containsWild = base.ContainsReel(winLines, viewReels, reel, wildIndexes);

            for (int i = 0; i < viewReels[reel].Count; i++)
            {
                if (viewReels[reel][i] == 14)
                {
                    return true;
                }
            }

            return containsWild;
        }

        protected override void StartAdditionalWildAnimation(List<List<int>> viewReels)
        {
            for (int reel = 0; reel < viewReels.Count; reel++)
            {
                for (int pos = 0; pos < viewReels[reel].Count; pos++)
                {
                    var item = viewReels[reel][pos];
                    // Every id of 16 or above is substituted in place. For example, id 17 at reel
                    // 2, position 1 becomes entity 25 there. Lower ids are left alone.
                    if (item >= 16)
                    {
                        Engine.SubstituteEntity(reel, pos, item, 25);
                    }
                }
            }
        }
    }
}

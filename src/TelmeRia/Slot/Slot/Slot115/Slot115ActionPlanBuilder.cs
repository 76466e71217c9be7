/*
 * Line-animation plan builder that plays the random voice action before lines are played. For
 * winning lines it builds excluded-line data using corrected icon ids. For each icon on the line
 * it records the icon, adds its bounding shape in the line's colour and cuts that shape out of the
 * line path. The remaining path is then added as a white line of the same width.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using Monosyne.Actions.Interval;
using Color = Monosyne.Color;
using Monosyne.Graphics.Primitives;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot115
{
    class Slot115ActionPlanBuilder : BaseActionPlanBuilder
    {
        private RandomVoiceComponent _randomVoiceComponent;

        public Slot115ActionPlanBuilder(
            ReelEngine engine,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            string animationName,
            IList<IReelAnimationActivator> anticipatorActivator,
            IReelAnimationActivator wildActivator,
            IReelAnimationActivator featureActivator,
            List<IconDescr> wildIcons,
            IWildEnumerator wildEnumerator, RandomVoiceComponent randomVoiceComponent) : base(engine, lineModel, lineRenderer, animationName,
            anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            _randomVoiceComponent = randomVoiceComponent;
        }

        protected override AbstractIntervalAction BuildAnimationBeforeLinesPlay()
        {
            return _randomVoiceComponent.GetRandomVoiceAction();
        }

        protected override AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, List<List<int>> viewReels, int wildIconIndex = -1)
        {
            AnimationLinesDataItem result = new AnimationLinesDataItem();
            // LineIndex is one-based, while the line model is read with a zero-based id.
            int id = winLine.LineIndex - 1;
            var excludeLine = lineModel.GetLineData(id);
            var line = lineModel.GetLine(id).Line;
            Color vertexColor = line.Vertices[0].Color;
            float lineWidth = line.Width;
            foreach (int iconIndex in winLine.IconsIndexes)
            {
                // Flat icon indexes are converted to reel and position: with 5 reels, index 12
                // gives reel 2, position 2. viewReels is then read as [reel][position].
                int reelId = iconIndex%reelCount;
                int posId = iconIndex/reelCount;

                int value = Slot115Utils.CorrectIconId(viewReels[reelId][posId]);
                int reelSize = viewReels[reelId].Count;
                // The wild mask applies only when the corrected id equals wildIconIndex and the
                // wild size matches this reel's height; the last IconIndex argument is its
                // negation.
                bool useWildMask = value == wildIconIndex && WildEnumerator.WildSize == reelSize;

                result.IconsBatch.Add(new IconIndex(reelId, posId, value, !useWildMask));
                var bounds = GetBoundParams(useWildMask, reelId, iconIndex, value);
                bounds.Item1.Color = vertexColor;
                // Exclusion accumulates: each icon's bounds are cut from the path already reduced
                // by the earlier icons.
                excludeLine = lineExcluder.Exclude(excludeLine, bounds.Item2);
                result.LinesBatch.Add(bounds.Item1.Clone());
            }
            // The leftover path is drawn white rather than in the line's vertex colour, keeping
            // the original width.
            result.LinesBatch.Add(new ColoringLine(Color.White, new Polyline(excludeLine.Points, lineWidth, false)));
            return result;
        }
    }
}

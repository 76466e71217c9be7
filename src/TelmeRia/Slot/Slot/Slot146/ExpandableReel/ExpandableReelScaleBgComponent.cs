/*
 * Scales the slot background and individual reels for the expandable-reel feature. Initialize
 * finds the numbered scene nodes and measures the horizontal spacing between reels. ScaleScene
 * returns an interpolation from the baseline scale factor to a chosen one. ScaleReels returns
 * actions that shrink each reel and its top mask vertically by the inverse of that reel's factor.
 * Both methods read the node lists, so Initialize must run first.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelScaleBgComponent : SlotComponent, IExpandableReelScaleBgComponent
    {
        /// <summary>
        /// Key 0 of the scale-factor map is the baseline that every scene interpolation starts
        /// from, so the map must contain it.
        /// </summary>
        private const int DefaultScaleFactorKey = 0;
        private const string ReelObjectPattern = "reel_{0}";
        private const string TopMaskPattern = "topMask{0}";
        private const string ScalableObjectPattern = "ScalableScene_{0}";
        
        private readonly Dictionary<int, float> _scaleFactor;
        private readonly int _scaleDuration;
        private readonly int _scalablePartCount;
        
        private List<AbstractNode> _scalableObjects;
        private List<AbstractNode> _reelObjects;
        private List<AbstractNode> _topMaskObjects;

        public float ReelDelta { get; private set; }

        public ExpandableReelScaleBgComponent(Dictionary<int, float> scaleFactor, int scaleDuration, int scalablePartCount)
        {
            _scaleFactor = scaleFactor;
            _scaleDuration = scaleDuration;
            _scalablePartCount = scalablePartCount;
        }
        
        public override void Initialize()
        {
            base.Initialize();
            var slotScene = MachineEnvironment.SlotScene;
            
            _scalableObjects = new List<AbstractNode>();
            for (int i = 0; i < _scalablePartCount; i++)
            {
                _scalableObjects.Add(slotScene.FindById<AbstractNode>(string.Format(ScalableObjectPattern, i)));
            }
            
            var reelCount = MachineEnvironment.ReelEngine.ReelConfig.ReelCount;
            _reelObjects = new List<AbstractNode>(reelCount);
            _topMaskObjects = new List<AbstractNode>(reelCount);

            // Reel nodes are numbered from 1, so list index i holds reel_{i+1} and topMask{i+1}.
            for (int i = 1; i < reelCount + 1; i++)
            {
                _reelObjects.Add(slotScene.FindById<AbstractNode>(string.Format(ReelObjectPattern, i)));
                _topMaskObjects.Add(slotScene.FindById<AbstractNode>(string.Format(TopMaskPattern, i)));
            }
            
            // Needs at least two reels. For example, reel_1 at x 100 and reel_2 at x 250 give a
            // delta of 150.
            ReelDelta = _reelObjects[1].TransformModel.Position.X - _reelObjects[0].TransformModel.Position.X;

        }

        public AbstractIntervalAction ScaleScene(int scaleFactor = 0)
        {
            // Factor 0 gets zero duration, so resetting to the baseline snaps at once while any
            // other factor animates over _scaleDuration. A factor missing from the map makes the
            // dictionary lookup throw.
            var action = new InterpolateIntervalAction<float>()
                .WithParameters(scaleFactor == 0 ? 0 : _scaleDuration, _scaleFactor[DefaultScaleFactorKey], _scaleFactor[scaleFactor], MathHelper.LinearInterpolation);
            action.ValueChange += scale =>
            {
                // Every scalable part gets the same uniform scale on both axes on each
                // interpolation step.
                _scalableObjects.ForEach(s => s.TransformModel.Scale = new Vector2D(scale, scale));
            };
            return action;
        }

        public AbstractIntervalAction ScaleReels(List<int> scales)
        {
            var actions = new List<AbstractIntervalAction>();
            
            // Only the first scales.Count reels are changed, and scales must not have more entries
            // than there are reels.
            for (int i = 0; i < scales.Count; i++)
            {
                var reelObject = _reelObjects[i];
                var topMask = _topMaskObjects[i];
                var scale = scales[i];
                actions.Add(new FuncIntervalAction(() =>
                {
                    // The factor is looked up when the action runs, not when it is built. For
                    // example, a factor of 1.25 gives a Y scale of 0.8 for both the reel and its
                    // top mask.
                    var combinedScale = 1f / _scaleFactor[scale];
                    topMask.TransformModel.Scale = new Vector2D(1f, combinedScale);
                    reelObject.TransformModel.Scale = new Vector2D(1f, combinedScale);
                }));
            }

            return new ParallelInterval(actions);
        }
    }
}

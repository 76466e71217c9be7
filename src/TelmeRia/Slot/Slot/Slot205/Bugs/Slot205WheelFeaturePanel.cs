/*
 * Specializes the random feature panel for one reel's bug queue. It derives node names from the
 * reel index and keeps holder indexes in sync as holders are taken, moved and refilled. It also
 * drives holder states for triggers and anticipation. Moving holders slide linearly between nodes
 * while the holder at index 1 plays its raise animation in parallel. Triggering takes the holder
 * at the big index and turns its big state into a win or lose state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;
using TelmeRia.Slot.Components.RandomFeature.Panel;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot205.Bugs
{
    class Slot205WheelFeaturePanel : RandomFeaturePanel<IMultiWheelFeatureItem>
    {
        private readonly Slot205FeaturePanelConfig _featurePanelConfig;
        private readonly int _reelIndex;

        public Slot205WheelFeaturePanel(Shared.Slot.EnvironmentComponents.MachineEnvironment environment, ActionLauncher actionLauncher,
            RandomFeatureConfig<IMultiWheelFeatureItem> featureConfig, IRandomFeatureHolderFactory<IMultiWheelFeatureItem> holderFactory,
            Slot205FeaturePanelConfig featurePanelConfig, int reelIndex)
            : base(environment.ReelEngine, environment.SlotScene, actionLauncher, featureConfig, holderFactory)
        {
            _reelIndex = reelIndex;
            _featurePanelConfig = featurePanelConfig;
        }

        protected override IRandomFeaturePanelNameConvention CreateNameConvention()
        {
            // The name convention is built from the reel index given to the constructor, so each
            // reel's panel resolves names for its own reel.
            return new Slot205FeaturePanelNameConvention(_reelIndex);
        }

        protected override void UpdateHolderOnRefill(IRandomFeatureHolder<IMultiWheelFeatureItem> holder, IList<IMultiWheelFeatureItem> features, int index)
        {
            // Refilled holders get index -1 before the uprise state is posted, so they do not
            // enter the big state while appearing. RefillAsync reassigns real indexes afterwards
            // only when the big slot was empty.
            if (holder is Slot205WheelFeatureHolder featureHolder)
            {
                featureHolder.SetIndex(-1);
                featureHolder.SetNewFeature(features[index]);
            }
        }

        protected override AbstractIntervalAction GetMovingAction(AbstractNode source, AbstractNode target, int turnoverCount, IRandomFeatureHolder<IMultiWheelFeatureItem> holder)
        {
            // Duration scales with the number of steps: a single move of 200 ms over 3 steps lasts
            // 600 ms.
            var result = new InterpolateIntervalAction<Vector2D>
            {
                InterpolateFunction = Vector2D.LinearInterpolationDelegate,
                DurationInMilliseconds = FeatureConfig.SingleMoveDuration * turnoverCount,
                StartValue = source.TransformModel.Position,
                EndValue = target.TransformModel.Position,
            };

            var movingObject = holder.SceneObject;
            // Each interpolated value is written to the holder's scene object, so the holder moves
            // while the source and target nodes stay in place.
            result.ValueChange += value =>
            {
                movingObject.TransformModel.Position = value;
            };

            // For bug holders the raise animation runs alongside the move; only at index 1 is it a
            // real animation.
            if (holder is Slot205WheelFeatureHolder featureHolder)
            {
                var animation = featureHolder.GetFeatureMovingAnimation();                
                return new ParallelInterval(animation, result);
            }

            return result;
        }

        public void Update(IList<IMultiWheelFeatureItem> featureList)
        {
            // featureList needs at least MaxItemCount entries, taken in queue order, and each
            // change is posted without waiting.
            for (var i = 0; i < FeatureQueue.MaxItemCount; i++)
            {
                FeatureQueue.Items[i].ChangeFeature(featureList[i]);
            }            
        }

        protected override IRandomFeatureHolder<IMultiWheelFeatureItem> GetHolder(int cellIndex)
        {
            // The cast requires the factory's holders to implement IWheelFeatureHolder. The index
            // is set before the holder is returned so its big state matches the cell.
            var result = (IWheelFeatureHolder<IMultiWheelFeatureItem>) base.GetHolder(cellIndex);
            result.SetIndex(cellIndex);
            return result;
        }

        public override async Task<IRandomFeatureHolder<IMultiWheelFeatureItem>> TriggerAsync(RandomFeatureTriggerInfo<IMultiWheelFeatureItem> info, CancellationToken token)
        {
            // The trigger always takes the holder at the configured big index, whatever reel or
            // line the info names.
            var result = FeatureQueue.Take(_featurePanelConfig.BigBugIndex);

            if (result is Slot205WheelFeatureHolder bug)
            {
                var state = bug.GetFeatureState();
                var newState = info.Line == 3 || info.Feature.FeatureType == RandomFeatureType.Split ? "_win" : "_lose";
                state = state.Replace("_big", newState);

                await result.SceneObject.PostStateMachineEventAsync(state, token);
                // Checked after the await so a cancellation during the animation stops the method
                // before it returns the holder.
                token.ThrowIfCancellationRequested();
            }
            
            return result;
        }

        public override async Task RefillAsync(IList<IMultiWheelFeatureItem> features, CancellationToken token)
        {
            // Read before the base refill. It is true when the big slot was empty, which is the
            // only case where indexes and states are reapplied afterwards.
            var isChanged = FeatureQueue.Items[_featurePanelConfig.BigBugIndex] == null;
            await base.RefillAsync(features, token);
            token.ThrowIfCancellationRequested();

            if (isChanged == false)
            {
                return;
            }
            
            // Each bug gets its cell as its index, so the one now at the big index switches to its
            // big state.
            for (var i = 0; i < FeatureConfig.ItemsCount; i++)
            {
                if (FeatureQueue.Items[i] is Slot205WheelFeatureHolder bug)
                {
                    bug.SetIndex(i);
                    bug.UpdateFeatureState();
                }
            }
        }

        public void SetAnticipation(bool enable)
        {
            // The null-conditional skips empty slots, and the cast assumes each filled slot holds
            // a Slot205WheelFeatureHolder.
            for (var i = 0; i < FeatureQueue.MaxItemCount; i++)
            {
                ((Slot205WheelFeatureHolder)FeatureQueue.Items[i])?.SetFeatureStateAnticipation(enable);
            }
        }
    }
}

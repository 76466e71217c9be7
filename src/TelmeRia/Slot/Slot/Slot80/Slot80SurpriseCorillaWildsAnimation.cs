/*
 * Plays the surprise wild feature, a video plus icon transformation, for a given spin response.
 * The three tracks start together: the spin button is held, the feature video plays, and after a
 * fixed delay the transform actions run. When all of them end, the video scene is unloaded. The
 * transform plays each surprise icon's own animation and substitutes it with the icon nine indexes
 * higher just before that animation ends, then commits the new icon. Icons eight below a surprise
 * index play their "feature" animation. Initialize must run before StartAnimation, because it
 * finds the transform sound node.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot79;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot80
{
    #region Class Definition

    internal class Slot80SurpriseCorillaWildsAnimation : Slot80AnimationBase
    {
        #region Constants

        private const string FeatureScenePath = "slot/features/banana.object";
        private const string FeatureVideoId = "gorila_banana_video";
        private const string HiToWildsId = "hi_to_wilds";

        /// <summary>
        /// Milliseconds before the end of a surprise icon's animation at which the substitute
        /// entity is shown.
        /// </summary>
        private const int ShowSubstituteTimeOffset = 100;
        /// <summary>
        /// Milliseconds after the feature starts before any icon transforms.
        /// </summary>
        private const int TransformIconsDelay = 4400;

        #endregion

        #region Fields

        private SoundPlayerNode _transformSound;

        #endregion

        #region Constructors

        /// <summary>
        /// Create an instance of the <see cref="Slot80SurpriseCorillaWildsAnimation"/> class.
        /// </summary>
        /// <param name="context">A context to load a game.</param>
        public Slot80SurpriseCorillaWildsAnimation(LoadContext context) : base(context)
        {
        }

        #endregion

        #region Methods

        public override void Initialize(MachineEnvironment machineEnvironment)
        {
            base.Initialize(machineEnvironment);

            // Finds the node with id HiToWildsId and takes its first SoundPlayerNode. First throws
            // if that node holds no SoundPlayerNode.
            _transformSound = GameScene.FindById<AbstractNode>(HiToWildsId).FindByType<SoundPlayerNode>().First();
        }

        private AbstractIntervalAction GetTransformActions(SpinResponse response)
        {
            var animations = new List<AbstractIntervalAction>();

            // The outer list of ViewReels is the reel, so viewYIndex is used as the reel index and
            // viewXIndex as the row.
            for (int viewYIndex = 0; viewYIndex < response.ViewReels.Count; viewYIndex++)
            {
                for (int viewXIndex = 0; viewXIndex < response.ViewReels[viewYIndex].Count; viewXIndex++)
                {
                    var icon = response.ViewReels[viewYIndex][viewXIndex];

                    if (Slot80Constants.SURPRISE_ICONS_INDEXES.Contains(icon))
                    {
                        // Copies into locals declared inside the loop, so each lambda captures
                        // this cell's values. A C# for-loop variable is shared across iterations,
                        // so capturing viewYIndex directly would see its final value.
                        var reelIndex = viewYIndex;
                        var lineIndex = viewXIndex;
                        var iconEntity = ReelEngine.GetStopedEntity(reelIndex, lineIndex);
                        // Length of the icon's animated action named by the empty string. The same
                        // name is started below.
                        var iconDuration = IconModel.Icon(icon, true).GetActions()[string.Empty].DurationInMilliseconds;

                        // Stops and then replays the transform sound, so it restarts for each
                        // surprise icon.
                        animations.Add(new FuncIntervalAction(() => _transformSound.Stop()));
                        animations.Add(new FuncIntervalAction(() => _transformSound.Play()));
                        animations.Add(new FuncIntervalAction(() => ReelEngine.StartAnimation(iconEntity, string.Empty, null)));
                        // Timed from the icon's animation length. With 1500 ms, the substitute
                        // entity appears at 1400 ms and the drawable index switches to icon + 9 at
                        // 1500 ms.
                        animations.Add(new SequenceInterval
                            (
                                new EmptyIntervalAction(0) {DurationInMilliseconds = iconDuration - ShowSubstituteTimeOffset},
                                new FuncIntervalAction(() => ReelEngine.SubstituteEntity(reelIndex, lineIndex, icon, icon + 9)),
                                new EmptyIntervalAction(0) {DurationInMilliseconds = ShowSubstituteTimeOffset},
                                new FuncIntervalAction(() => iconEntity.Set(DrawableIndex, icon + 9))
                            ));

                        // A surprise icon gets only the transform, never the feature check below.
                        continue;
                    }

                    // Matches icons whose index plus eight is a surprise index, and plays their
                    // "feature" animation instead of transforming them.
                    if (Slot80Constants.SURPRISE_ICONS_INDEXES.Contains(icon + 8))
                    {
                        var iconEntity = ReelEngine.GetStopedEntity(viewYIndex, viewXIndex);

                        animations.Add(new FuncIntervalAction(() => ReelEngine.StartAnimation(iconEntity, "feature", null)));
                    }

                }
            }

            // All per-icon actions start together. After the longest one ends, the temporary
            // substitute entities are removed and all animations are stopped. This leaves the
            // drawable indexes set above in place. With no matching icons, only the cleanup runs.
            return new SequenceInterval
            (
                new ParallelInterval(animations),
                new FuncIntervalAction(() => ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)),
                new FuncIntervalAction(() => ReelEngine.StopAllAnimations())
            );
        }

        /// <summary>
        /// The returned task completes when the whole sequence, including the video unload, has
        /// finished.
        /// </summary>
        public Task StartAnimation(SpinResponse response)
        {
            var animation =
                new SequenceInterval
                (
                    new ParallelInterval
                    (
                        GetHoldSpinButtonAction(),
                        ShowVideoActions(FeatureScenePath, FeatureVideoId),
                        new SequenceInterval
                        (
                            new EmptyIntervalAction(0) { DurationInMilliseconds = TransformIconsDelay },
                            GetTransformActions(response)
                        )
                    ),
                    new FuncIntervalAction(UnLoadVideoScene)
                );

            return StartActionAsync(animation);
        }
        
        protected override void CorrectVideoPosition(AbstractNode videoScene)
        {
            base.CorrectVideoPosition(videoScene);

            // Video scene draw order is 10 on iPad and 1 elsewhere.
            videoScene.DrawOrder = Utils.IsIPad ? 10 : 1;
        }

        #endregion
    }
    #endregion
}

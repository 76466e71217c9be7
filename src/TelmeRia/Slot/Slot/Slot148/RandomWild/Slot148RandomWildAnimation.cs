/*
 * Plays a feature that turns the given icons into wild icons while a video from the feature scene
 * runs alongside. Initialize must run before StartAnimationAsync, because it caches the icon
 * renderer and the transform sound node. GetTransformActions builds one parallel group of per-icon
 * actions for each reel and starts that group after the reel's own delay. The groups are wrapped
 * between a spin-button hold and cleanup steps that remove the substitute entities and stop all
 * animations.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Slot.Slot80;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    internal class Slot148RandomWildAnimation:Slot80AnimationBase
    {
        private const string FeatureScene = "slot/features/random.object";
        private const string Video = "video";
        private const string TransformSound = "low_to_wilds";

        private readonly IRandomWildAnimationParameters _parameters;

        private SoundNode _transformSound;
        private IReelsIconsObject _iconRendererObject;

        public Slot148RandomWildAnimation(LoadContext context,IRandomWildAnimationParameters parameters) : base(context)
        {
            _parameters = parameters;
        }

        public override void Initialize(MachineEnvironment machineEnvironment)
        {
            base.Initialize(machineEnvironment);
            _iconRendererObject = machineEnvironment.IconRenderObject;
            // Resolved once and shared by every transformed icon; First throws when the node holds
            // no SoundNode.
            _transformSound = GameScene.FindById<AbstractNode>(TransformSound).FindByType<SoundNode>().First() ;
        }

        private AbstractIntervalAction GetTransformActions(IList<IconIndex> icons)
        {
            var animations = new List<AbstractIntervalAction>();
            // Reels are visited from last to first, but each reel's start time comes from
            // ReelAnimationDelays[reel], not from the loop order.
            for (var reel = ReelEngine.ReelConfig.ReelCount - 1; reel >= 0; reel--)
            {
                var reelAnimations = new List<AbstractIntervalAction>();

                for (var line = 0; line < ReelEngine.ReelConfig.LineCount; line++)
                {
                    // Searches the list for this cell; a cell with no entry is skipped, and if the
                    // list holds duplicates only the first match counts.
                    var icon = icons.FirstOrDefault(item => item.Reel == reel && item.Line == line);

                    if (icon != null)
                    {
                        var randomWildIconId = _parameters.GetRandomWildIconId(icon.Reel);
                        // Length of the icon action stored under the empty-string key, the same
                        // name passed to StartAnimation below; it sets when the swap to the wild
                        // happens.
                        var availableDuration = IconModel.Icon(icon.DrawableIndex).GetActions()[string.Empty].DurationInMilliseconds;
                        var iconEntity = ReelEngine.GetStopedEntity(icon.Reel, icon.Line);

                        // Stopping before playing restarts the shared sound for each icon, even
                        // while an earlier icon's sound is still playing.
                        reelAnimations.Add(new FuncIntervalAction(() =>
                        {
                            _transformSound.Stop();  
                        },true));


                        reelAnimations.Add(new FuncIntervalAction(() =>
                        {
                            _transformSound.Play();
                        }, true));

                        reelAnimations.Add(new FuncIntervalAction(() =>
                        {
                            ReelEngine.StartAnimation(iconEntity, string.Empty);  
                        }, true));

                        // Example: with a 1000 ms icon action and SubstituteTimeOffset 100, the
                        // transition substitute starts at 900 ms and the entity's drawable index
                        // becomes the wild at 1000 ms.
                        reelAnimations.Add(new SequenceInterval(
                            new EmptyIntervalAction(availableDuration - _parameters.SubstituteTimeOffset),
                            new FuncIntervalAction(() =>
                            {
                                ReelEngine.SubstituteEntity(icon.Reel, icon.Line, icon.DrawableIndex,
                                    randomWildIconId, true, "transition");
                            }, true),
                            new EmptyIntervalAction(_parameters.SubstituteTimeOffset),
                            new FuncIntervalAction(() =>
                            {
                                iconEntity.Set(DrawableIndex, randomWildIconId); 
                            }, true)
                        ));
                    }
                }

                // A reel with no matching icons adds no group, so its delay plays no part.
                if (reelAnimations.Count != 0)
                {
                    animations.Add(new SequenceInterval(
                        new EmptyIntervalAction(_parameters.ReelAnimationDelays[reel]),
                        new ParallelInterval(reelAnimations)));
                }
            }

            if (animations.Count != 0)
            {
                // The spin button is held first, then all reel groups start together and are
                // staggered only by their delays; cleanup runs after every group has finished.
                return new SequenceInterval(GetHoldSpinButtonAction(),
                    new ParallelInterval(animations),
                    new FuncIntervalAction(() =>
                    {
                        // Removes the temporary entities tagged by the substitute system, since
                        // the wild is now set directly on each icon entity.
                        ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);

                    },true),
                    new FuncIntervalAction(() =>
                    {
                        ReelEngine.StopAllAnimations();
                    },true));
            }

            // Null means no icon matched any cell; StartAnimationAsync checks for it.
            return null;
        }


        public Task StartAnimationAsync(IList<IconIndex> icons)
        {
            var transformActions = GetTransformActions(icons);
            if (transformActions == null)
            {
                // Completes at once and shows no video when there is nothing to transform.
                return Task.FromResult(Unit.Nothing); 
            }

            // The video and the transformation start together, and the task completes through
            // StartActionAsync.
            return StartActionAsync(new ParallelInterval(ShowVideoActions(FeatureScene, Video),transformActions));
        }

        protected override void CorrectVideoPosition(AbstractNode videoScene)
        {
            // Places the video at the icon renderer's world position, converted into the game
            // scene's local space.
            var iconCenter = _iconRendererObject.GameComponent.GetTransformModel().WorldTransform.Position;
            videoScene.TransformModel.Position = GameScene.CalculateWorldToLocal(iconCenter);
        }
    }
}

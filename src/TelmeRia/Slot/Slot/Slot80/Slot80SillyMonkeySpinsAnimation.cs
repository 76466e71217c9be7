/*
 * Plays the free-spin feature that turns transformable icons into icon 99. It walks the stopped
 * reels from last to first and builds one delayed parallel group per reel. Each matching cell
 * plays its animation, gets a substitute shortly before the animation ends, and finally has its
 * drawable switched. Around this, the sequence lowers the background sound and holds the spin
 * button. Afterwards it removes substitute entities, stops animations and restores the free-spin
 * background sound. With no matching cells, nothing plays.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80SillyMonkeySpinsAnimation : Slot80AnimationBase
    {
        /// <summary>
        /// Start delay per reel index, in milliseconds. Reel 0 waits 3900 ms and reel 4 waits 1060
        /// ms, so the last reel transforms first.
        /// </summary>
        private static readonly int[] ReelAnimationDelay = { 3900, 3400, 2600, 2000, 1060 };
        private const string FeatureScenePath = "slot/features/random.object";
        private const string FeatureVideoId = "gorila_wilds_video";
        private const string LowToWildsId = "low_to_wilds";
        private const int ShowSubstituteTimeOffset = 100;
        private readonly Slot80FreeSpinsBgSoundComponent _freeSpinsBgSoundComponent;
        private SoundPlayerNode _transformSound;

        public Slot80SillyMonkeySpinsAnimation(LoadContext context, Slot80FreeSpinsBgSoundComponent freeSpinsBgSoundComponent) : base(context)
        {
            _freeSpinsBgSoundComponent = freeSpinsBgSoundComponent;
        }

        public override void Initialize(MachineEnvironment machineEnvironment)
        {
            base.Initialize(machineEnvironment);
            _transformSound = GameScene.FindById<AbstractNode>(LowToWildsId).FindByType<SoundPlayerNode>().First();
        }

        private AbstractIntervalAction GetTransformActions(SpinResponse response)
        {
            var actions = new List<AbstractIntervalAction>();
            for (int reelIndex = response.ViewReels.Count - 1; reelIndex >= 0; reelIndex--)
            {
                var innerActionList = new List<AbstractIntervalAction>();
                for (int lineIndex = 0; lineIndex < response.ViewReels[reelIndex].Count; ++lineIndex)
                {
                    var iconIndex = response.ViewReels[reelIndex][lineIndex];
                    if (Slot80Constants.TRANSFORM_TO_WILD_ICONS_INDEXES.Contains(iconIndex))
                    {
                        // The loop variables are copied so each lambda keeps its own cell.
                        var reel = reelIndex;
                        var line = lineIndex;
                        var entity = ReelEngine.GetStopedEntity(reel, line);
                        // This animated copy is used only to read the length of its unnamed
                        // action. With the default reel index 0, it is copy 0.
                        var icon = IconModel.Icon(iconIndex, true);
                        var duration = icon.GetActions()[string.Empty].DurationInMilliseconds;
                        // The sound is stopped and then played, so each transformed cell restarts
                        // it from the beginning.
                        innerActionList.Add(new Monosyne.Actions.FuncIntervalAction(() => _transformSound.Stop()));
                        innerActionList.Add(new Monosyne.Actions.FuncIntervalAction(() => _transformSound.Play()));
                        innerActionList.Add(new Monosyne.Actions.FuncIntervalAction(() =>
                            ReelEngine.StartAnimation(entity, string.Empty)));
                        // For an animation of 1500 ms, the substitute appears at 1400 ms and the
                        // entity's drawable becomes 99 at 1500 ms.
                        innerActionList.Add(new SequenceInterval(new EmptyIntervalAction(duration - ShowSubstituteTimeOffset),
                            new Monosyne.Actions.FuncIntervalAction(() =>
                                ReelEngine.SubstituteEntity(reel, line, iconIndex, 99)),
                            new EmptyIntervalAction(ShowSubstituteTimeOffset),
                            new Monosyne.Actions.FuncIntervalAction(() => entity.Set(DrawableIndex, 99))));
                    }
                }

                // Reels without transformable icons add no group and so no delay.
                if (innerActionList.Any())
                {
                    actions.Add(new SequenceInterval(new EmptyIntervalAction(ReelAnimationDelay[reelIndex]),
                        new ParallelInterval(innerActionList)));
                }
            }

            if (actions.Any())
            {
                // Captured before the lambdas so the sound calls use this response's mode id.
                var sillyMonkeyFreeSpinFeatureId = response.freeSpinModeId;
                return new SequenceInterval(new Monosyne.Actions.FuncIntervalAction(() => _freeSpinsBgSoundComponent.LowSound(sillyMonkeyFreeSpinFeatureId)),
                    GetHoldSpinButtonAction(), new ParallelInterval(actions),
                    new Monosyne.Actions.FuncIntervalAction(() =>
                        ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker)),
                    new Monosyne.Actions.FuncIntervalAction(ReelEngine.StopAllAnimations),
                    new Monosyne.Actions.FuncIntervalAction(() => _freeSpinsBgSoundComponent.PlayFreeSpinsBgSound(sillyMonkeyFreeSpinFeatureId)));
            }

            // Null tells `StartAnimation` that there is nothing to transform.
            return null;
        }

        public Task StartAnimation(SpinResponse response)
        {
            var actions = GetTransformActions(response);
            if (actions == null)
            {
                // Returns an already finished task, so the caller continues without playing the
                // video.
                return Task.FromResult<Monosyne.Unit>(Monosyne.Unit.Nothing);
            }

            return StartActionAsync(new ParallelInterval(ShowVideoActions(FeatureScenePath, FeatureVideoId), actions));
        }
    }
}

/*
 * Builds the stop and win-line animations for this slot's regular spins. CreateSlotStopAction
 * first runs the landing animators for the Stop state. It then returns the base stop action, or a
 * Slot210SlotStopAction when the feature detector reports that anticipation is needed.
 * CreateLineAnimation returns a line action in which each line first hides the idle icon
 * animations on that line's icons. It then plays a blink action that resets the idle icons before
 * each icon's animation is stopped, so both classes share the same idle icons animator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot210.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation;

namespace TelmeRia.Slot.Slot.Slot210.ReelAnticipator
{
    internal class Slot210RegularSpinAnimationComponent
        : RegularSpinAnimationComponent
    {
        private readonly Slot210Config _config;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;
        private readonly IIdleIconsAnimator _idleIconsAnimator;
        private readonly ISpecialReelAnimator _animator;

        public Slot210RegularSpinAnimationComponent(Slot210Config config,
            IList<ILandingAnimator> landingAnimators,
            ISlot210ReelFeatureDetector reelFeatureDetector,
            ISpecialReelAnimator animator, 
            IIdleIconsAnimator idleIconsAnimator)
        {
            _config = config;
            _animator = animator;
            _landingAnimators = landingAnimators;
            _reelFeatureDetector = reelFeatureDetector;
            _idleIconsAnimator = idleIconsAnimator;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Landing animators are processed for the Stop state before either stop path is
            // chosen, so they run whether or not anticipation is used.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // When the detector reports no anticipation, the stop falls back to the base action
            // unchanged.
            if (!_reelFeatureDetector.IsAnticipationNeeded())
            {
                return base.CreateSlotStopAction(response);
            }

            // FirstOrDefault passes the first registered anticipator activator, or null when none
            // is registered; any further activators are ignored.
            return new Slot210SlotStopAction(_config, _animator, _reelFeatureDetector,
                MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault());
        }

        /// <summary>
        /// Uses the string "repeated" as the animation name, passes the base component's wild,
        /// bonus and scatter index lists, and takes the win sound from the given sound model.
        /// </summary>
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new Slot210RegularSpinLineAction(_idleIconsAnimator, MachineEnvironment.ReelEngine, 
                                                    response.ViewReels, response.WinLines, 
                                                    MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, 
                                                    GetRegularSpinConfig(), "repeated", _wildsIconsIndexes, 
                                                    _bonusIconsIndexes, _scatterIconsIndexes, soundModelFactory.GetWinSound());
        }
    }

    /// <summary>
    /// Line action whose per-line steps hide idle icon animations before running a Slot210 blink
    /// action.
    /// </summary>
    internal class Slot210RegularSpinLineAction 
        : RegularSpinLineAction
    {
        private readonly IIdleIconsAnimator _idleIconsAnimator;

        public Slot210RegularSpinLineAction(IIdleIconsAnimator idleIconsAnimator, global::TelmeRia.Core.ReelEngine engine, 
            List<List<int>> viewReels, 
            IEnumerable<Line> winLines, 
            global::TelmeRia.Core.Lines.ILineModel lineModel, 
            global::TelmeRia.Core.ReelsSceneObjects.IReelsLinesObject lineRenderer, 
            global::TelmeRia.Core.BaseGame.Config.ISpinConfig config, 
            string animation, List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes,
            global::ReelsEngine.V2ToV3Migration.ISoundPlayerWrapper sound) : 
            base(engine, viewReels, winLines, lineModel, 
                lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
            _idleIconsAnimator = idleIconsAnimator;
        }

        /// <summary>
        /// Used for lines played with sound; this is the variant that forwards the wild indexes to
        /// its blink action.
        /// </summary>
        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            var singleLine = new Slot210SingleLineSoundBlinkAction(_idleIconsAnimator, 
                Engine, WinLines, LineModel, LineRenderer, Config, Animation, 
                GetAnimationItem(line),
                _wildIndexes);

            var hideWildAction = new FuncIntervalAction(() =>
            {
                _idleIconsAnimator.HideIdleAnimationForWinLine(line.IconsIndexes);
            });

            // The hide step is sequenced before the blink, so idle animations on the line's icons
            // are gone before the line's own animation starts.
            return new SequenceInterval(hideWildAction, singleLine);
        }

        protected override AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            // The silent variant keeps the same hide-then-blink order but gives its blink action
            // no wild indexes.
            Slot210SingleLineBlinkAction singleLine = new Slot210SingleLineBlinkAction(_idleIconsAnimator, Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line));
            FuncIntervalAction hideWildAction = new FuncIntervalAction(delegate
            {
                _idleIconsAnimator.HideIdleAnimationForWinLine(line.IconsIndexes);
            });
            return new SequenceInterval(hideWildAction, singleLine);
        }
    }
}

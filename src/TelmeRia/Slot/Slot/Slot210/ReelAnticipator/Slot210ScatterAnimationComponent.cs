/*
 * Handles the stop of a scatter spin with the same anticipation choice as the regular-spin
 * component. It also defines two blink actions used by the regular-spin line action. Both insert a
 * reset of the idle icons animator ahead of the base step that stops animation on a single icon.
 * The sound variant tolerates a null animator, while the silent variant calls the animator
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot210.Config;
using TelmeRia.Slot.Slot.Slot210.IdleIconsAnimation;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core;
using Monosyne.Actions;
using TelmeRia.Core.Sounds;
using Slots.Common.Utils;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot210.ReelAnticipator
{
    /// <summary>
    /// Scatter counterpart of the regular component's stop logic; it has no line-animation override
    /// and takes no idle icons animator.
    /// </summary>
    internal class Slot210ScatterAnimationComponent
        : ScatterAnimationComponent
    {
        private readonly Slot210Config _config;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;
        private readonly ISpecialReelAnimator _animator;

        public Slot210ScatterAnimationComponent(Slot210Config config,
            IList<ILandingAnimator> landingAnimators,
            ISlot210ReelFeatureDetector reelFeatureDetector,
            ISpecialReelAnimator animator)
        {
            _config = config;
            _animator = animator;
            _landingAnimators = landingAnimators;
            _reelFeatureDetector = reelFeatureDetector;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // Landing animators run for the Stop state first, so they are processed on both stop
            // paths.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            if (!_reelFeatureDetector.IsAnticipationNeeded())
            {
                return base.CreateSlotStopAction(response);
            }

            // The anticipation stop here also receives the regular spin config and regular sound
            // model, and null as its activator when none is registered.
            return new Slot210SlotStopAction(_config, _animator, _reelFeatureDetector,
                MachineEnvironment.ReelEngine, response.ViewReels, GetRegularSpinConfig(),
                MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault());
        }
    }

    /// <summary>
    /// Blink action for lines without sound that resets idle icon state before each icon's
    /// animation is stopped.
    /// </summary>
    internal class Slot210SingleLineBlinkAction : SingleLineBlinkAction
    {
        private readonly IIdleIconsAnimator _idleIconsAnimator;

        public Slot210SingleLineBlinkAction(IIdleIconsAnimator idleIconsAnimator, IReelEngine engine, 
                                            IEnumerable<Line> winLines, 
                                            ILineModel lineModel, 
                                            IReelsLinesObject lineRenderer, 
                                            ISpinConfig config, 
                                            string animation, 
                                            AnimationLinesDataItem animationData, 
                                            string singleAnimName = null) 
        : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName)
        {
            _idleIconsAnimator = idleIconsAnimator;
        }

        protected override AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // ResetIcons is called without a null check, so this action needs a non-null idle
            // icons animator, unlike the sound variant below.
            var resetAction = new FuncIntervalAction(() => { _idleIconsAnimator.ResetIcons(); });

            // The reset runs ahead of the base stop step for the same reel and line index, so the
            // icons are reset before the stop step runs.
            return new SequenceInterval(resetAction, base.StopAnimationOnIcon(reelIndex, lineIndex));
        }
    }

    /// <summary>
    /// Sound-playing blink action with the same reset-then-stop order that also receives the wild
    /// icon indexes.
    /// </summary>
    internal class Slot210SingleLineSoundBlinkAction : SingleLineSoundBlinkAction
    {
        private readonly IIdleIconsAnimator _idleIconsAnimator;

        /// <summary>
        /// The base constructor takes its arguments in a different order from this constructor and
        /// receives null in its fifth argument.
        /// </summary>
        public Slot210SingleLineSoundBlinkAction(IIdleIconsAnimator idleIconsAnimator, IReelEngine engine, 
                                                IEnumerable<Line> winLines, 
                                                ILineModel lineModel, 
                                                IReelsLinesObject lineRenderer, 
                                                ISpinConfig config, 
                                                string animation, 
                                                AnimationLinesDataItem animationData, 
                                                IEnumerable<int> wildIcons, 
                                                string singleAnimName = null) : 
            base(engine, winLines, animationData, wildIcons, null, lineModel, lineRenderer, config, animation, singleAnimName)
        {
            _idleIconsAnimator = idleIconsAnimator;
        }

        protected override AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // The null-conditional call skips the reset when no idle icons animator was given,
            // while the base stop step still runs.
            var resetAction = new FuncIntervalAction(() => { _idleIconsAnimator?.ResetIcons(); });

            return new SequenceInterval(resetAction, base.StopAnimationOnIcon(reelIndex, lineIndex));
        }
    }
}

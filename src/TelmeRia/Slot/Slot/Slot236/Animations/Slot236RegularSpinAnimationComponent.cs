/*
 * Slot236 regular-spin stop and win-line animation. The stop action is a sequential anticipated
 * stop that also plays the injected landing animations. The line action and both single-line blink
 * actions consult a ReelEngineOverlappingIconsController. When it holds an entity at a reel and
 * row, that entity's draw id and animations are used in place of the reel's own icon; otherwise
 * the base behaviour applies.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.Platform;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Shared.Slot.ReelEngineTools;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using ReelsEngine.EntityTools;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot236.Animations
{
    /// <summary>
    /// Keeps the controller and landing animators given at construction and passes them into the
    /// actions it builds for each spin.
    /// </summary>
    internal class Slot236RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        private readonly ReelEngineOverlappingIconsController _controller;
        private readonly IList<ILandingAnimator> _landingAnimators;

        public Slot236RegularSpinAnimationComponent(ReelEngineOverlappingIconsController controller, IList<ILandingAnimator> landingAnimators)
        {
            _controller = controller;
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // The same landing animators are processed with the Stop state here, before the stop
            // action that receives them is built.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // lockedReels is 0, so the stop sequence is built with no locked reels.
            var lockedReels = 0;
            var engine = MachineEnvironment.ReelEngine;
            var reels = response.ViewReels;
            var spinConfig = GetRegularSpinConfig();
            var antConfig = MachineEnvironment.GameConfig.AnticipationConfig;
            var sound = GetRegularSoundModel();
            // Only the first anticipator activator is used; with none, or with no list at all,
            // null is passed.
            var anticipator = MachineEnvironment.AnticipatorActivator?.FirstOrDefault();
            return new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                lockedReels, engine, reels, spinConfig, antConfig, sound, anticipator, _landingAnimators, true, null);
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            // Win lines play the "repeated" animation, and the controller is forwarded so
            // overlapping entities are animated rather than the reel icon at that cell.
            return new Slot236RegularSpinLineAction(
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                response.WinLines,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                GetRegularSpinConfig(),
                "repeated",
                _wildsIconsIndexes,
                _bonusIconsIndexes,
                _scatterIconsIndexes,
                soundModelFactory.GetWinSound(),
                _controller);
        }
    }

    /// <summary>
    /// Line action that redirects draw ids and per-line blink actions through the overlapping-icons
    /// controller.
    /// </summary>
    internal class Slot236RegularSpinLineAction : RegularSpinLineAction
    {
        private readonly ReelEngineOverlappingIconsController _controller;

        public Slot236RegularSpinLineAction(IReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIndexes, List<int> bonusIndexes, List<int> scatterIndexes, ISoundPlayerWrapper sound, ReelEngineOverlappingIconsController controller)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIndexes, bonusIndexes, scatterIndexes, sound)
        {
            _controller = controller;
        }

        protected override AbstractIntervalAction GetSingleLineWithoutSoundAction(Line line)
        {
            // The sound-less blink action gets no wild indexes; only the sound variant below
            // receives _wildIndexes.
            var animation = GetAnimationItem(line);
            return new Slot236SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, animation, _controller);
        }

        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            var animation = GetAnimationItem(line);
            return new Slot236SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, animation, _wildIndexes, _controller);
        }

        /// <summary>
        /// When an overlapping entity occupies this cell, its DrawableIndex component is returned
        /// so line drawing targets it. Otherwise the base draw id for the cell is returned.
        /// </summary>
        protected override int GetDrawId(int reelIndex, int lineIndex)
        {
            if (_controller.TryGet(reelIndex, lineIndex, out var entity))
            {
                return entity.Get(Engine.EntityComponents.DrawableIndex);
            }
            return base.GetDrawId(reelIndex, lineIndex);
        }
    }

    internal class Slot236SingleLineBlinkAction : SingleLineBlinkAction
    {
        private readonly ReelEngineOverlappingIconsController _controller;

        public Slot236SingleLineBlinkAction(IReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation, AnimationLinesDataItem animationData, ReelEngineOverlappingIconsController controller, string singleAnimName = null)
            : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName)
        {
            _controller = controller;
        }

        /// <summary>
        /// TryGet runs while the action is built, so the entity found then is captured in the
        /// lambda and used whenever the action later runs.
        /// </summary>
        protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            if (_controller.TryGet(reelIndex, lineIndex, out var entity))
            {
                return new FuncIntervalAction(() => Engine.StartAnimation(entity, Animation));
            }

            return base.StartAnimationOnIcon(reelIndex, lineIndex);
        }

        protected override AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // Stop goes to the same overlapping entity, looked up when this action is built.
            if (_controller.TryGet(reelIndex, lineIndex, out var entity))
            {
                return new FuncIntervalAction(() => Engine.StopAnimation(entity, Animation));
            }

            return base.StopAnimationOnIcon(reelIndex, lineIndex);
        }
    }

    /// <summary>
    /// Sound-playing counterpart of Slot236SingleLineBlinkAction with the same overlapping-entity
    /// redirection, and it also receives the wild icons.
    /// </summary>
    internal class Slot236SingleLineSoundBlinkAction : SingleLineSoundBlinkAction
    {
        private readonly ReelEngineOverlappingIconsController _controller;

        public Slot236SingleLineSoundBlinkAction(IReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation, AnimationLinesDataItem animationData, IEnumerable<int> wildIcons, ReelEngineOverlappingIconsController controller, string singleAnimName = null)
            : base(engine, winLines, animationData, wildIcons, null, lineModel, lineRenderer, config, animation, singleAnimName)
        {
            _controller = controller;
        }

        protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            if (_controller.TryGet(reelIndex, lineIndex, out var entity))
            {
                // Unlike the sound-less action, this one starts _singleAnimName rather than
                // Animation on the overlapping entity.
                return new FuncIntervalAction(() => Engine.StartAnimation(entity, _singleAnimName));
            }
            return base.StartAnimationOnIcon(reelIndex, lineIndex);
        }

        protected override AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
        {
            if (_controller.TryGet(reelIndex, lineIndex, out var entity))
            {
                // Stops the same _singleAnimName, so start and stop stay paired on the entity.
                return new FuncIntervalAction(() => Engine.StopAnimation(entity, _singleAnimName));
            }
            return base.StopAnimationOnIcon(reelIndex, lineIndex);
        }
    }
}

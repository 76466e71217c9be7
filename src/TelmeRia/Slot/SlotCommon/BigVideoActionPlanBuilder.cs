/*
 * Plays a big video over the reels before the usual win-line animation whenever the spin response
 * has a valid super stack. Each Build*LineAnimation asks the stack detector for the super stack of
 * the response held by the state machine's Stop state. If there is none, it returns the base plan.
 * Otherwise it runs GetSuperStackAction first and the base plan after it. GetSuperStackAction
 * starts the video, the extra icon animations and the icon sound together, waits for the video's
 * length, then stops them all together.
 */
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using System.Collections.Generic;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;

namespace TelmeRia.Slot.SlotCommon
{
    internal class BigVideoActionPlanBuilder : BaseActionPlanBuilder
    {
        /// <summary>
        /// Drives the video; Start, Stop and AnimationDuration all receive the same reel, row, icon
        /// id and packed size, so they address one scene.
        /// </summary>
        protected readonly IReelAnimationActivator _bigVideoActivator;
        private readonly IGameStateMachine<SpinResponse> _gameStateMachine;
        private readonly IIconModel _iconModel;

        protected readonly BaseStackDetector _stackDetector;
        /// <summary>
        /// Read on every build call, so the super stack comes from whatever response the Stop state
        /// holds when the plan is built.
        /// </summary>
        protected SpinResponse CurrentResponse => _gameStateMachine.Stop.CurrentResponse;

        /// <summary>
        /// When true, GetSuperStackAction also plays the super-stack icon's sound alongside the
        /// video and stops it afterwards.
        /// </summary>
        protected bool _isPlayIconSound = true;

        public BigVideoActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, string animationName,
            IList<IReelAnimationActivator> anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<IconDescr> wildIcons, IWildEnumerator wildEnumerator,
            IGameStateMachine<SpinResponse> gameStateMachine, IIconModel iconModel, IReelAnimationActivator bigVideoActivator, BaseStackDetector stackDetector)
            : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, wildEnumerator)
        {
            _bigVideoActivator = bigVideoActivator;
            _gameStateMachine = gameStateMachine;
            _iconModel = iconModel;
            _stackDetector = stackDetector;
        }

        /// <summary>
        /// Regular and scatter plans stop the start-spin sound before the video; the free-spin and
        /// auto-spin plans do not.
        /// </summary>
        public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(CurrentResponse);
            // Without a valid super stack the base plan is returned unchanged, so such spins
            // animate exactly as in the base builder.
            if (!superStack.IsValid)
            {
                return base.BuildRegularLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceInterval(
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                GetSuperStackAction(superStack),
                base.BuildRegularLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(CurrentResponse);
            if (!superStack.IsValid)
            {
                return base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceInterval(
                GetSuperStackAction(superStack),
                base.BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(CurrentResponse);
            if (!superStack.IsValid)
            {
                return base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds);
            }

            return new SequenceInterval(
                GetSuperStackAction(superStack),
                base.BuildAutoSpinsLineAnimation(winLines, viewReels, config, sounds)
            );
        }

        public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config,
            IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
        {
            var superStack = _stackDetector.GetSuperStack(CurrentResponse);
            if (!superStack.IsValid)
            {
                return base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds);
            }

            return new SequenceInterval(
                ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
                GetSuperStackAction(superStack),
                base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
            );
        }

        /// <summary>
        /// Builds play, wait, stop. The size is packed as Width * 10 + Height: a 2 by 3 stack gives
        /// 23, which BigVideoActivator splits back into 3 and 2 to choose the scene file. This only
        /// round-trips while Height stays below 10.
        /// </summary>
        protected AbstractIntervalAction GetSuperStackAction(SuperStackDescription superStack)
        {
            // FuncIntervalAction defers the activator call until the sequence reaches it, and the
            // lambda captures superStack so play and stop target the same reel, row and icon.
            var playActions = new List<AbstractIntervalAction>() { new FuncIntervalAction(() => _bigVideoActivator.Start(superStack.Position.X, superStack.Position.Y,
                superStack.IconId, superStack.Size.Width * 10 + superStack.Size.Height), true)};
            var stopActions = new List<AbstractIntervalAction>() { new FuncIntervalAction(() => _bigVideoActivator.Stop(superStack.Position.X, superStack.Position.Y,
                superStack.IconId, superStack.Size.Width * 10 + superStack.Size.Height), true)};

            // Icons listed as additional to the stack run their "repeated" animation for as long
            // as the video plays and are stopped together with it.
            foreach (var additionalIcon in superStack.AdditionalIcons)
            {
                playActions.Add(ActionPlans.Line.StartAnimationOnIcon(Engine, additionalIcon.ReelId, additionalIcon.RowId, "repeated"));
                stopActions.Add(ActionPlans.Line.StopAnimationOnIcon(Engine, additionalIcon.ReelId, additionalIcon.RowId, "repeated"));
            }

            if (_isPlayIconSound)
            {
                playActions.Add(ActionPlans.Sounds.Play(_iconModel.GetIconSound(superStack.IconId)));
                stopActions.Add(ActionPlans.Sounds.Stop(_iconModel.GetIconSound(superStack.IconId)));
            }


            // OnBeginning also calls Start when the parallel block begins; the activator loads its
            // scene only while none is held, so a second Start only resends the play event.
            var playAction = new ParallelInterval(playActions)
            .OnBeginning(() => _bigVideoActivator.Start(superStack.Position.X, superStack.Position.Y, superStack.IconId,
                superStack.Size.Width * 10 + superStack.Size.Height));

            var stopAction = new ParallelInterval(stopActions);

            // AnimationDuration is called now, while the plan is built, so the video scene is
            // already loaded at build time and the delay is fixed then; a missing scene or play
            // state gives a zero delay.
            return new SequenceInterval(playAction,
                ActionPlans.Delay(_bigVideoActivator.AnimationDuration(superStack.Position.X, superStack.Position.Y, superStack.IconId,
                    superStack.Size.Width * 10 + superStack.Size.Height)), stopAction);
        }
    }
}

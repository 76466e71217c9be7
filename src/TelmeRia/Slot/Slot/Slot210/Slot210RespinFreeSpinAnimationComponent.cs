/*
 * Chooses how the reels stop during respins and free spins, and replays respin lines. Each stop
 * first passes the stop response to the landing animators. It then asks the feature detector
 * whether anticipation is needed: if so, it builds a slot-specific stop action with the
 * anticipation config and animator; if not, it uses a plain stop action. When the current response
 * reports respins, Run holds the spin flow until the respin lines have been shown and cleared.
 * Initialize must run before Run, because Run starts its actions through the launcher that
 * Initialize creates.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot.Slot129.NonAnticipator;
using TelmeRia.Slot.Slot.Slot210.Config;
using TelmeRia.Slot.Slot.Slot210.ReelAnticipator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Slots.Common.Utils;
using RespinEvents = TelmeRia.Slot.Events.RespinEvents;

namespace TelmeRia.Slot.Slot.Slot210
{
    /// <summary>
    /// Respin and free-spin animation that adds anticipation stops and replays respin lines.
    /// </summary>
    internal class Slot210RespinFreeSpinAnimationComponent : RespinFreeSpinAnimationComponent, IRunnerComponent
    {
        private readonly Slot210Config _config;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;
        private readonly ISpecialReelAnimator _animator;
        private ActionLauncher _actionLauncher;

        public Slot210RespinFreeSpinAnimationComponent(Slot210Config config, IList<ILandingAnimator> landingAnimators,  ISlot210ReelFeatureDetector reelFeatureDetector, ISpecialReelAnimator animator)
        {
            _config = config;
            _landingAnimators = landingAnimators;
            _reelFeatureDetector = reelFeatureDetector;
            _animator = animator;
        }

        public override void Initialize()
        {
            base.Initialize();
            // This launcher is driven by the game's frame pulse and is given the machine's
            // cancellation source.
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // Landing animators must get the stop response before any stop action uses them.
            BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);

            // Only the plain stop action receives the landing animators directly. The anticipation
            // action gets the detector and animator instead.
            if (!_reelFeatureDetector.IsAnticipationNeeded())
            {
                return new NonAnticipatorSlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels, spinConfig, soundModel, _landingAnimators);
            }

            // The first anticipator activator is passed on. If there are none, FirstOrDefault
            // passes the type's default value.
            return new Slot210SlotStopAction(
                _config,
                _animator,
                _reelFeatureDetector,
                MachineEnvironment.ReelEngine,
                response.ViewReels,
                spinConfig,
                MachineEnvironment.GameConfig.AnticipationConfig,
                soundModel,
                MachineEnvironment.AnticipatorActivator.FirstOrDefault());
        }

        /// <summary>
        /// No animation plays when respins begin.
        /// </summary>
        protected override AbstractIntervalAction StopToBeginRespinsAnimation(SpinResponse current)
        {
            // A zero-duration empty action finishes at once, so the spin flow moves straight on.
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            // Listeners get the total win before the base end-of-respins animation runs.
            MachineEnvironment.EventAggregator.SendMessage(new RespinEvents.End {WinAmount = current.WinAmount});
            return base.StopToEndRespinsAnimation(current);
        }

        /// <summary>
        /// The awaiter reference keeps the spin flow waiting until the lines are shown and then
        /// cleared.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            if (IsFirstRespin())
            {
                // AddRef must come before the await. Otherwise the awaiter could finish while the
                // lines are still animating, because this async void method returns to its caller
                // at the first await.
                awaiter.AddRef();
                AbstractIntervalAction action = BuildReSpinLineAction(CurrentResponse, MachineEnvironment.GameConfig.FreeSpinConfig);
                ClearLinesAction clearLinesAction = new ClearLinesAction(MachineEnvironment.LineRenderObject);
                // The sequence clears the lines only after the whole respin line action has
                // finished.
                await _actionLauncher.StartActionAsync(new SequenceInterval(action, clearLinesAction));
                awaiter.Release();
            }
        }

        private bool IsFirstRespin()
        {
            // This is true for any positive respin count, so a count of 3 qualifies as well as 1.
            return CurrentResponse.ReSpinCount > 0;
        }

        public override void Dispose()
        {
            // The launcher is disposed before the base component is disposed.
            _actionLauncher?.Dispose();
            base.Dispose();
        }
    }
}

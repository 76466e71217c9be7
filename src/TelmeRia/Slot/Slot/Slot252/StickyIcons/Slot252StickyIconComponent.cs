/*
 * Keeps sticky icons in step with respins by relaying reel-stop and state-machine events to the
 * sticky controller. Initialize takes the first respin and first giant-respin reel engine and
 * hooks their reel-stop events. Subscribe hooks four state-machine transitions. Icons stick per
 * reel as reels stop. They stick all at once when the request to stop respins finishes, on an
 * immediate stop, or after game init while respins remain. They unstick when respins end.
 * Unsubscribe removes both sets of handlers and copes with Initialize never having run.
 */
using System;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Engine;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    internal class Slot252StickyIconComponent : MultiEngineStickyIconComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252StickyController _stickyController;
        private readonly ISlot252EngineDataProvider _dataProvider;

        private ReelEngine _respinReelEngine;
        private ReelEngine _giantRespinReelEngine;

        public Slot252StickyIconComponent(
            IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot252StickyController stickyController,
            ISlot252EngineDataProvider dataProvider) : base(Array.Empty<int>())
        {
            _stateMachine = stateMachine;
            _responseProvider = responseProvider;
            _stickyController = stickyController;
            _dataProvider = dataProvider;
        }

        public override void Initialize()
        {
            base.Initialize();

            // First throws if either engine list is empty, so the data provider must have its
            // engines ready before Initialize.
            _respinReelEngine = _dataProvider.RespinReelEngines.First();
            _giantRespinReelEngine = _dataProvider.GiantRespinReelEngines.First();

            // Reel-stop handlers are attached here rather than in Subscribe, and are removed only
            // in Unsubscribe.
            _respinReelEngine.ReelStoped += OnRespinReelStopped;
            _giantRespinReelEngine.ReelStoped += OnGiantRespinReelStopped;
        }

        /// <summary>
        /// Sticks the icons of one regular respin reel as soon as that reel stops.
        /// </summary>
        private void OnRespinReelStopped(int reelIndex)
        {
            _stickyController.StickIconsForReel(reelIndex);
        }

        /// <summary>
        /// Sticks the giant icons for one reel of the giant respin engine when it stops.
        /// </summary>
        private void OnGiantRespinReelStopped(int reelIndex)
        {
            _stickyController.StickGiantIconsForReel(reelIndex);
        }

        /// <summary>
        /// Sticks every icon at once when the request-to-stop-respins transition finishes.
        /// </summary>
        private void OnMakeRequestToStopRespinsFinished()
        {
            _stickyController.StickAllIcons();
        }

        /// <summary>
        /// Releases all sticky icons when the transition from stopped to end of respins finishes.
        /// </summary>
        private void OnStopToEndRespinsFinished()
        {
            _stickyController.UnStickIcons();
        }

        private void OnImmediatelyStopToStopTriggered(Event obj)
        {
            // Only while the current response still has respins left. This skips the reel-by-reel
            // sticking that an immediate stop bypasses.
            if (_responseProvider.Current.ReSpinCount > 0)
            {
                _stickyController.StickAllIcons();
            }
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stateMachine.GetInitGame().Exited += InitGameOnExited;
            _stateMachine.GetMakeRequestToStopRespins().Finished += OnMakeRequestToStopRespinsFinished;
            _stateMachine.GetStopToEndRespins().Finished += OnStopToEndRespinsFinished;
            _stateMachine.GetImmediatelyStopToStop().Triggered += OnImmediatelyStopToStopTriggered;
        }

        public override void Unsubscribe()
        {
            // The null checks let Unsubscribe run even if Initialize never assigned the engines.
            if (_stateMachine != null)
            {
                _stateMachine.GetInitGame().Exited -= InitGameOnExited;
                _stateMachine.GetMakeRequestToStopRespins().Finished -= OnMakeRequestToStopRespinsFinished;
                _stateMachine.GetStopToEndRespins().Finished -= OnStopToEndRespinsFinished;
                _stateMachine.GetImmediatelyStopToStop().Triggered -= OnImmediatelyStopToStopTriggered;
            }

            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }

            if (_giantRespinReelEngine != null)
            {
                _giantRespinReelEngine.ReelStoped -= OnGiantRespinReelStopped;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// When init-game is exited and the current response still has respins, all icons are stuck
        /// immediately, the same rule as the immediate-stop handler.
        /// </summary>
        private void InitGameOnExited()
        {
            if (_responseProvider.Current.ReSpinCount > 0)
            {
                _stickyController.StickAllIcons();
            }
        }
    }
}

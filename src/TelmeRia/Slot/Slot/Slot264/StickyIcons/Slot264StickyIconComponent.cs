/*
 * Connects the sticky controller to game events. Each reel stop on the first respin engine shows
 * that reel's sticky icons, and the end of respins removes all of them. An immediate stop while
 * respins remain makes the hidden icons visible. Handlers are attached in Subscribe and Initialize
 * and detached in Unsubscribe.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot264.Engine;
using System;
using System.Linq;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    internal class Slot264StickyIconComponent : MultiEngineStickyIconComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot264StickyController _stickyController;
        private readonly ISlot264EngineDataProvider _dataProvider;
        private ReelEngine _respinReelEngine;

        public Slot264StickyIconComponent(IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot264StickyController stickyController,
            ISlot264EngineDataProvider dataProvider) : base(new int[0])
        {
            _stateMachine = stateMachine;
            _responseProvider = responseProvider;
            _stickyController = stickyController;
            _dataProvider = dataProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Finishing the transition to the end of respins clears every stuck icon and its
            // scene.
            _stateMachine.GetStopToEndRespins().Finished += OnStopToEndRespinsFinished;
            _stateMachine.GetImmediatelyStopToStop().Triggered += OnImmediatelyStopToStopTriggered;
        }

        public override void Unsubscribe()
        {
            // These null checks let Unsubscribe run even when the handlers were never attached.
            if (_stateMachine != null)
            {
                _stateMachine.GetStopToEndRespins().Finished -= OnStopToEndRespinsFinished;
                _stateMachine.GetImmediatelyStopToStop().Triggered -= OnImmediatelyStopToStopTriggered;
            }
            if (_respinReelEngine != null)
            {
                _respinReelEngine.ReelStoped -= OnRespinReelStopped;
            }
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            // Only the first respin engine is watched. Its reel index is matched against icons in
            // every engine mapping.
            _respinReelEngine = _dataProvider.RespinReelEngines.First();
            _respinReelEngine.ReelStoped += OnRespinReelStopped;
        }

        private void OnRespinReelStopped(int reelIndex)
        {
            _stickyController.StickIconsForReel(reelIndex);
        }

        private void OnStopToEndRespinsFinished()
        {
            _stickyController.UnStickIcons();
        }

        private void OnImmediatelyStopToStopTriggered(Event obj)
        {
            // Hidden icons are made visible only while respins remain.
            if (_responseProvider.Current.ReSpinCount > 0)
            {
                _stickyController.EnableAllStickyIcons();
            }
        }
    }
}

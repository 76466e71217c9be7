/*
 * Runs the extra-win presentation after a bonus game ends. The component records the win type from
 * the latest BonusExtraWin message. When the Bonus or BonusRecovery state exits, it plays that
 * extra win, but only if the previous response is absent or has no free spins. It then switches
 * the footer to busy-spin if re-spins remain.
 */
using System;
using System.Threading;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using Slots.Common;
using StagesBase = Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot281.Bonus
{
    public class Slot281ExtraWinAfterBonusComponent : SlotComponent, IListener<SlotEvents.BonusExtraWin>
    {
        private readonly IExtraWinController _extraWinController;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IEventAggregator _eventAggregator;
        private readonly StagesBase.IStageHolder _stageHolder;
        private readonly ISpinStopFooter _footer;
        /// <summary>
        /// Last win type received through Handle. If no BonusExtraWin message arrived, it keeps the
        /// enum's default value.
        /// </summary>
        private ExtraWinType _bonusWinType;

        public Slot281ExtraWinAfterBonusComponent(IExtraWinController extraWinController, 
            IGameStateMachine<SpinResponse> stateMachine,
            IEventAggregator eventAggregator,
            StagesBase.IStageHolder stageHolder,
            ISpinStopFooter footer)
        {
            _extraWinController = extraWinController;
            _eventAggregator = eventAggregator;
            _stateMachine = stateMachine;
            _stageHolder = stageHolder;
            _footer = footer;
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _eventAggregator.AddListener(this);
            
            // Both the live bonus and the recovered bonus use the same exit handler.
            _stateMachine.Bonus.ParamedExited += OnBonusGameExited;
            _stateMachine.BonusRecovery.ParamedExited += OnBonusGameExited;

        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            
            if (_stateMachine != null)
            {
                _stateMachine.Bonus.ParamedExited -= OnBonusGameExited;
                _stateMachine.BonusRecovery.ParamedExited -= OnBonusGameExited;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// As an async void handler, it returns to the state machine at the first await. Exceptions
        /// from ProcessExtraWinAsync are not seen by whoever raised the exit event.
        /// </summary>
        private async void OnBonusGameExited(SpinResponse current, SpinResponse previous)
        {
            // The token is taken from whichever stage is current at exit time, so ending that
            // stage cancels the extra-win playback.
            CancellationToken stageCancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
            
            // Example: a previous response with 3 free spins skips the extra win. The re-spin
            // check below still runs.
            if (previous == null || previous.FreeSpins.Count == 0)
            {
                await _extraWinController.ProcessExtraWinAsync(_bonusWinType, stageCancellationToken);
            }
            
            // Runs after the extra win has been awaited, so the footer shows busy-spin only once
            // that playback is done and re-spins are left.
            if (current.ReSpinCount > 0)
            {
                _footer.ToBusySpin();
            }
        }
        
        
        public void Handle(SlotEvents.BonusExtraWin message)
        {
            _bonusWinType = message.WinType;
        }
    }
}

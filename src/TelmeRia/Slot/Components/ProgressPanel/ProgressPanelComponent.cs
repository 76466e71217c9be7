/*
 * Runs a progress bar and its bonus as one step of a spin. Run advances the bar from a copy of the
 * spin's progressive state and keeps playing the bonus while the panel reports a full bar. It
 * holds the runner's awaiter until that work is done, then sends the win event. When the slot
 * starts, a restored scatter spin whose mini-game id is among the bonus ids replays the bonus
 * directly, with a flag set so the bar is not reset. The scene's "tooltip" component switches to
 * "default" when a request starts and to "show" on init-to-idle.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Shared.Slot.Components.PopupsComponents.Scatter;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ContentSystem.Scenes;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressPanelComponent<TProgressPanel> : ProgressPanelComponent<TProgressPanel, ISlotBonus>
        where TProgressPanel : IProgressPanel
    {
        public ProgressPanelComponent(TProgressPanel progressPanel, ISlotBonus progressBonus) : base(progressPanel,
            progressBonus)
        {
        }
    }

    internal class ProgressPanelComponent : ProgressPanelComponent<IProgressPanel, ISlotBonus>
    {
        public ProgressPanelComponent(IProgressPanel progressPanel, ISlotBonus progressBonus) : base(progressPanel,
            progressBonus)
        {
        }
    }

    internal class ProgressPanelComponent<TProgressPanel, TProgressBonus> : EnvironmentComponent, IRunnerComponent
        where TProgressPanel : IProgressPanel
        where TProgressBonus : ISlotBonus
    {
        /// <summary>
        /// Selects which entry of SpinResult.progressiveStates this component follows; it stays 0
        /// unless WithId sets it.
        /// </summary>
        protected int ProgressId;
        protected readonly TProgressPanel _progressPanel;
        protected readonly TProgressBonus _progressBonus;
        protected GameComponent _tooltip;
        
        /// <summary>
        /// Set only for a replayed bonus, so that ProcessBonusResult skips resetting the bar once;
        /// ProcessBonusResult clears it again.
        /// </summary>
        protected bool _isRestoredBonus = false;

        public ProgressPanelComponent(TProgressPanel progressPanel, TProgressBonus progressBonus)
        {
            _progressPanel = progressPanel;
            _progressBonus = progressBonus;
        }

        public ProgressPanelComponent<TProgressPanel, TProgressBonus> WithId(int id)
        {
            ProgressId = id;
            return this;
        }
        
        protected virtual ProgressiveState ProgressiveState => 
            SpinResult.progressiveStates.First(x => x.id == ProgressId);

        protected bool IsRestoreProgressBonus => SpinResult.scatter && _progressBonus.BonusIds.Contains(SpinResult.minigameId);

        public override void Unload(LoadContext context)
        {
            _progressBonus.UnloadBonus();
            base.Unload(context);
        }

        public override void Initialize()
        {
            _progressPanel.Initialize(ProgressiveState, MachineEnvironment);
            _progressBonus.InitializeData(MachineEnvironment);
            
            _tooltip = MachineEnvironment.GameScene.FindById<GameComponent>("tooltip");
        }

        public override void Subscribe()
        {
            GameStateMachine.MakeRequest.Entering += OnMakeRequest;
            GameStateMachine.InitToIdle.Triggered += OnInitToIdle;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Entering-=OnMakeRequest;
                GameStateMachine.InitToIdle.Triggered-= OnInitToIdle;
            }
        }

        public override async void OnSlotStarted()
        {
            if (!IsRestoreProgressBonus)
                return;

            try
            {
                _isRestoredBonus = true;
                var bonus = await _progressBonus.Run(SpinResult);
                ProcessBonusResult(bonus);
            }
            catch (OperationCanceledException)
            {
            }
            
            // Resumes the state machine whether the bonus finished or was cancelled.
            GameStateMachine.Resume();
        }

        public virtual async void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();

            // A fresh object, so ProgressBonus can zero coinsPrizePool between passes while
            // SpinResult's own state keeps the server values.
            var progressiveDto = new ProgressiveState
            {
                id = ProgressiveState.id,
                currentProgress = ProgressiveState.currentProgress,
                coinsPrizePool = ProgressiveState.coinsPrizePool,
                progressiveSize = ProgressiveState.progressiveSize,
                checkpoints = ProgressiveState.checkpoints,
                betValue = ProgressiveState.betValue
            };
            try
            {
                var result = await _progressPanel.UpdateProgressAsync(SpinResult, progressiveDto);
                await ProgressBonus(result, progressiveDto);
            }
            catch (OperationCanceledException)
            {
            }

            // Also reached after cancellation, because OperationCanceledException is caught above;
            // any other exception skips this call.
            awaiter.Release();
            
            SendWinMessage();
        }
        
        protected virtual void SendWinMessage()
        {
            MachineEnvironment.EventAggregator.SendMessageAsync(
                new SlotEvents.Win(SpinResult.winAmount, SpinResult.freeSpinsAmount));
        }

        protected virtual async Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
        {
            // Loops because each pass after a bonus may report another one; with the base panel
            // logic, the second pass starts a new cycle and returns IsBonus false.
            while (progressResult.IsBonus)
            {
                var result = await _progressBonus.Run(SpinResult);
                ProcessBonusResult(result);

                // Cleared so that the bar redrawn after the bonus shows an empty prize pool.
                progressiveDto.coinsPrizePool = 0;
                progressResult = await _progressPanel.UpdateProgressAsync(SpinResult, progressiveDto);
            }
        }

        protected virtual void OnMakeRequest()
        {
            _tooltip?.PostStateMachineEvent("default");
        }

        protected virtual void OnInitToIdle(Monosyne.Events.Event e)
        {
            _tooltip?.PostStateMachineEvent("show");
        }

        protected virtual void ProcessBonusResult(ProgressBonusResult result)
        {
            // For a normal bonus the bar's view is emptied to the given size, while the panel's
            // Current stays full so that the following update starts the next cycle.
            if (!_isRestoredBonus)
                _progressPanel.Reset(ProgressiveState.progressiveSize);
            _isRestoredBonus = false;
            CurrentResponse.WinAmount += (long)result.ProgressivePrize;
            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
            
            GameStateMachine.Resume();
        }
    }
}

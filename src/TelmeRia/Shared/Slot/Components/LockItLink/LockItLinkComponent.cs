using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.CommonInterfaces;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using Slots.Common;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Shared.Slot.Components.LockItLink
{
    /// <summary>
    /// The lock-it-link feature's stacks on the reels. From the round's Start message to its End, each
    /// spin brings the stacks in line with the response (Synchronize: the single locked icons are
    /// pushed and stuck, then the server's stacks are pushed and stuck, the stacks they replace
    /// disappearing while the new ones appear), the Start message's awaiter is released once the
    /// stacks stand, and the round's last spin (no re-spins left) plays the stacks' wins (FinishStacks).
    /// A game that starts inside the round synchronizes on its first InitGame.
    /// </summary>
    internal abstract class LockItLinkComponent<TStackItem> : SlotComponent, IRunnerComponent,
        IListener<LockItLinkEvents.Start>, IListener<LockItLinkEvents.End>
    {
        protected readonly IStageHolder _stageHolder;
        protected readonly IStateController<TStackItem> _stateController;
        protected readonly IStackItemConverter<TStackItem> _converter;
        protected readonly ILockItLinkAnimator _animator;
        protected readonly ILockItLinkConfig _config;
        protected readonly OnceDisposableAwaiter _featureAwaiter = new OnceDisposableAwaiter();
        protected ActionLauncher _actionLauncher;

        protected LockItLinkComponent(IStageHolder stageHolder, IStateController<TStackItem> stateController,
            IStackItemConverter<TStackItem> converter, ILockItLinkAnimator animator, ILockItLinkConfig config)
        {
            _stageHolder = stageHolder;
            _stateController = stateController;
            _converter = converter;
            _animator = animator;
            _config = config;
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
            GameStateMachine.InitGame.Entered += ConditionalRecovery;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            base.Unsubscribe();
        }

        public virtual void Handle(LockItLinkEvents.Start message)
        {
            _stateController.IsActive = true;
            _featureAwaiter.Reset(message.Awaiter);
        }

        public virtual void Handle(LockItLinkEvents.End message)
        {
            _stateController.IsActive = false;
            message.Awaiter.Release();
            _animator.Reset();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            if (!_stateController.IsActive)
            {
                return;
            }

            awaiter.AddRef();
            try
            {
                await SynchronizeAsync();
                if (CurrentResponse.ReSpinCount == 0)
                {
                    await FinishStacksAsync();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                awaiter.Release();
            }
        }

        /// <summary>
        /// Runs on the first InitGame only: a game restored inside the round shows its stacks.
        /// </summary>
        protected async void ConditionalRecovery()
        {
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
            if (!_stateController.IsActive)
            {
                return;
            }

            try
            {
                await SynchronizeAsync();
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected virtual async Task SynchronizeAsync()
        {
            var token = _stageHolder.CurrentStage.StageCancellationToken;

            await PushSingleAsync(token);
            await StickSingleAsync();
            await PushStackedAsync(token);
            await StickStackedAsync();

            _featureAwaiter.Release();
        }

        /// <summary>
        /// The replaced stacks disappear while the new ones appear, the appearing starting
        /// SynchronizeOverlayDuration before the disappearing ends.
        /// </summary>
        protected AbstractIntervalAction GetStackingAction()
        {
            var disappear = _animator.BuildDisappearAction();
            var appearDelay = Math.Max(0, disappear.DurationInMilliseconds - _config.SynchronizeOverlayDuration);
            return new ParallelInterval(
                disappear,
                new SequenceInterval(new EmptyIntervalAction(appearDelay), _animator.BuildAppearAction()));
        }

        protected abstract Task PushSingleAsync(CancellationToken token);

        protected abstract Task StickSingleAsync();

        protected abstract Task PushStackedAsync(CancellationToken token);

        protected abstract Task StickStackedAsync();

        protected abstract Task FinishStacksAsync();
    }
}

/*
 * Runs a respin feature in which positions lock into rectangular groups held by a state
 * controller. Start marks the controller active and End deactivates it and resets the animator and
 * the resource manager. Each time the Stop state is entered, loading starts for resources sized to
 * the groups that will change, and SynchronizeAsync waits for that load before the base sync. The
 * single and stacked steps rebuild the controller's state from the current response and then play
 * animator actions. FinishStacksAsync plays the win animation, then either sends BonusFinished or
 * releases the awaiter supplied by BonusRecovery, depending on HasBonus.
 */
namespace TelmeRia.Slot.Slot.Slot190
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot;
    using TelmeRia.Shared.Slot.Components.LockItLink;
    using TelmeRia.Shared.Slot.Components.LockItLink.Events;
    using TelmeRia.Slot.Components.LockItLink.Rect;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.StagesBase;
    using Slots.Common;

    /// <summary>
    /// Locking-symbol respin feature. Single symbols lock on their own, stacked groups come from
    /// the server, and a group at least as large as the animator's BonusCondition in both
    /// dimensions triggers the bonus.
    /// </summary>
    internal class Slot190LockItLinkComponent :
        LockItLinkComponent<RectLockItLinkStackItem>,
        IListener<LockItLinkEvents.BonusRecovery>
    {
        protected readonly RectBoundleResourceManager _boundleResourceManager;
        /// <summary>
        /// Used as the row width when turning a position into grid coordinates, so it must be
        /// positive or CreateSingle divides by zero.
        /// </summary>
        private readonly int _reelCount;
        /// <summary>
        /// Holds the awaiter from the latest BonusRecovery message until a win animation ends with
        /// a bonus present.
        /// </summary>
        private readonly OnceDisposableAwaiter _recoveryAwaiter = new OnceDisposableAwaiter();
        /// <summary>
        /// Stays null when Stop is entered while the feature is inactive, so the next sync does not
        /// wait.
        /// </summary>
        private Task _boundlePrapareTask;
        /// <summary>
        /// Read once from the animator in the constructor. Later changes to the animator's value
        /// are not seen here.
        /// </summary>
        private Size _bonusCondition;

        /// <summary>
        /// With a condition of 3 by 2, a group 3 wide and 2 tall qualifies, but one 2 wide and 3
        /// tall does not.
        /// </summary>
        private bool HasBonus =>
            _stateController.CurrentSet.Select(i => i.Bounds.Size()).Any(s => s.Width >= _bonusCondition.Width && s.Height >= _bonusCondition.Height);

        public Slot190LockItLinkComponent(
            IStageHolder stageHolder,
            TelmeRia.Slot.Components.CommonInterfaces.IStateController<RectLockItLinkStackItem> stateController,
            TelmeRia.Slot.Components.LockItLink.IStackItemConverter<RectLockItLinkStackItem> converter,
            TelmeRia.Slot.Components.LockItLink.IBonusLockItLinkAnimator<Size> animator,
            TelmeRia.Slot.Components.LockItLink.ILockItLinkConfig config,
            RectBoundleResourceManager boundleResourceManager,
            int reelCount)
            : base(stageHolder, stateController, converter, animator, config)
        {
            _boundleResourceManager = boundleResourceManager;
            _reelCount = reelCount;
            _bonusCondition = animator.BonusCondition;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Unsubscribe removes this handler before calling the base, the reverse of the order
            // used here.
            this.GameStateMachine.Stop.Entering += this.PrepareAnimations;
        }

        public override void Unsubscribe()
        {
            this.GameStateMachine.Stop.Entering -= this.PrepareAnimations;
            base.Unsubscribe();
        }

        protected override Task PushSingleAsync(CancellationToken token)
        {
            // Sticky positions not yet in any group become new 1x1 singles. A position with no
            // single-position entry in the response gets reward 0.
            var lockItLinkSingles = this.CurrentResponse.GetLockItLink().Where(i => i.positions.Count == 1).ToList();
            // Except also removes duplicates, so a position listed twice as sticky yields one
            // single.
            var currentSingles = this.CurrentResponse.StickyIndexes.Except(_stateController.CurrentSet.SelectMany(i => i.Positions)).ToList();
            var newSingles = new List<RectLockItLinkStackItem>();
            foreach (var position in currentSingles)
            {
                // When several entries share a position, the first one's reward is used.
                var single = lockItLinkSingles.FirstOrDefault(i => i.positions[0] == position);
                newSingles.Add(this.CreateSingle(position, single?.reward ?? 0));
            }

            // Existing groups keep their place ahead of the new singles.
            var newState = _stateController.CurrentSet.Concat(newSingles).ToList();
            return _stateController.UpdateAsync(newState, token);
        }

        protected override Task StickSingleAsync()
        {
            return this._actionLauncher.StartActionAsync(this._animator.BuildIdleAction());
        }

        protected override Task PushStackedAsync(CancellationToken token)
        {
            // The state is replaced wholesale by the server's groups, so locked items absent from
            // the response are dropped.
            var newState = this.CurrentResponse.GetLockItLink().Select(i => this._converter.Convert(i)).ToList();
            return _stateController.UpdateAsync(newState, token);
        }

        protected override Task StickStackedAsync()
        {
            return this._actionLauncher.StartActionAsync(this.GetStackingAction());
        }

        protected override Task FinishStacksAsync()
        {
            var animationTask = this._actionLauncher.StartActionAsync(this._animator.BuildWinAction());
            // Without a bonus, BonusFinished is sent once the win animation completes. With a
            // bonus, the recovery awaiter is released at that point instead.
            if (!HasBonus)
            {
                // ContinueWith without options runs after any completion, including a faulted or
                // cancelled animation.
                animationTask.ContinueWith(t => this.MachineEnvironment.EventAggregator.SendMessage<TelmeRia.Shared.Slot.Events.SlotEvents.BonusFinished>());
            }
            else
            {
                animationTask.ContinueWith(t => _recoveryAwaiter.Release());
            }

            return animationTask;
        }

        /// <summary>
        /// On entering Stop, starts loading resources for the groups that will change, so
        /// SynchronizeAsync can wait for them.
        /// </summary>
        private void PrepareAnimations()
        {
            // When inactive, no preparation task is stored.
            if (!this._stateController.IsActive)
            {
                return;
            }

            var newState = this.CurrentResponse.GetLockItLink().Select(i => this._converter.Convert(i)).ToList();
            // Groups equal to a current one need no new resources. Only the remaining ones are
            // prepared.
            var changes = newState.Except(_stateController.CurrentSet).ToList();
            try
            {
                var ct = this._stageHolder.CurrentStage.StageCancellationToken;
                // Stage cancellation is swallowed here and again in SynchronizeAsync.
                this._boundlePrapareTask = this._boundleResourceManager.PrepareBoundlesAsync(changes.Select(i => i.Bounds.Size()), ct);
            }
            catch (OperationCanceledException)
            {
            }
        }

        public override void Handle(LockItLinkEvents.Start message)
        {
            this._stateController.IsActive = true;
            // The awaiter from Start is kept by the feature awaiter, while End releases its own
            // message's awaiter directly.
            this._featureAwaiter.Reset(message.Awaiter);
        }

        public override void Handle(LockItLinkEvents.End message)
        {
            this._stateController.IsActive = false;
            message.Awaiter.Release();
            this._animator.Reset();
            // Clears the prepared resources, so the next feature loads its own.
            this._boundleResourceManager.Reset();
        }

        protected override async Task SynchronizeAsync()
        {
            try
            {
                if (this._boundlePrapareTask != null)
                {
                    // The preparation task is awaited once and then cleared, so the next sync does
                    // not wait on it again.
                    await this._boundlePrapareTask;
                    this._boundlePrapareTask = null;
                }

                // Cancellation from the base sync is swallowed along with that of the preparation
                // wait.
                await base.SynchronizeAsync();
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Handle(LockItLinkEvents.BonusRecovery message)
        {
            // A later BonusRecovery message replaces the held awaiter.
            _recoveryAwaiter.Reset(message.Awaiter);
        }

        /// <summary>
        /// Every single is a 1 by 1 rectangle holding exactly one position.
        /// </summary>
        protected RectLockItLinkStackItem CreateSingle(int position, double reward)
        {
            // Row-major layout: with 5 reels, position 12 lands at x 2, y 2.
            var x = position % _reelCount;
            var y = position / _reelCount;
            return new RectLockItLinkStackItem
            {
                Bounds = new Rectangle(x, y, 1, 1),
                Positions = new List<int> { position },
                Reward = reward,
            };
        }
    }
}

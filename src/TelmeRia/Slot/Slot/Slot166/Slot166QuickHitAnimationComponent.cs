/*
 * Animates the quick-hit jackpot row as items are collected. The increment, set and bonus-restore
 * events all update _animItemsCount, which is the index of the jackpot item that is currently lit.
 * Increment adds a delta, set converts an absolute count into a delta, and restore assigns the
 * count directly without stepping through it. The trigger animation and the bonus-finished reset
 * act only on indexes that the helper reports as active.
 */
namespace TelmeRia.Slot.Slot.Slot166
{
    using System.Linq;
    using System.Collections.Generic;

    using ReelsEngine.V2ToV3Migration;

    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;

    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Slot.SlotCommon.Slot166;
    using TelmeRia.Slot.Slot.Slot144;
    using TelmeRia.Slot.Slot.Slot166.Jackpot;

    using Slots.Common;

    #region Class: Slot166QuickHitAnimationComponent

    /// <summary>
    ///     The Slot166QuickHitAnimationComponent class
    /// </summary>
    internal class Slot166QuickHitAnimationComponent 
        : Slot144QuickHitAnimationComponent
        , IListener<Slot166IncrementJackpotEvent>
        , IListener<Slot166SetJackpotEvent>
        , IListener<Slot166BonusRestoreEvent>
    {
        #region - Fields -

        /// <summary>
        /// Supplies the jackpot count and the per-index IsActive check used to filter the animated
        /// items.
        /// </summary>
        private readonly Slot166JackpotHelper _helper;

        #endregion

        #region - Constructors -

        /// <summary>
        /// The base component is sized by the helper's jackpot count.
        /// </summary>
        public Slot166QuickHitAnimationComponent(Slot166JackpotHelper helper, IList<int> iconIds) 
            : base(helper.JackpotsCount, iconIds)
        {
            _helper = helper;
        }

        #endregion

        #region - Methods -

        #region Public

        public void Handle(Slot166IncrementJackpotEvent message) => IncrementJackpot(message.ItemsCount);
        /// <summary>
        /// Turns an absolute count into a step. Example: with 3 items already animated and a
        /// message count of 5, this increments by 2.
        /// </summary>
        public void Handle(Slot166SetJackpotEvent message) => IncrementJackpot(message.ItemsCount - _animItemsCount);

        public override void Handle(SlotEvents.BonusFinished message)
        {
            GetActiveJackpotIndexes().ForEach(i =>
            {
                // Returns each active jackpot item to its default state when the bonus ends.
                _jackpotItems[i].PostStateMachineEvent("default");
            });
        }

        #endregion

        #region Protected

        protected override AbstractIntervalAction GetTriggerActions()
        {
            var actions = new List<AbstractIntervalAction>();

            GetActiveJackpotIndexes().ForEach(
                delegate(int index)
                {
                    var jackpotItem = _jackpotItems[index];
                    // The item at the current count waits for its top-1 state, while every other
                    // active item only posts the trigger event without waiting.
                    actions.Add(index != _animItemsCount
                        ? new FuncIntervalAction(() => jackpotItem.PostStateMachineEvent(JackpotAnimTriggerStateId), true)
                        : _jackpotItems[_animItemsCount].PostStateMachineEventAndWait(JackpotAnimActiveTop1StateId));
                });

            return new ParallelInterval(actions);
        }

        #endregion

        #region Private

        private List<int> GetActiveJackpotIndexes()
        {
            // Example: with 4 jackpots where indexes 1 and 3 are active, this returns [1, 3].
            return Enumerable.Range(0, _helper.JackpotsCount).Where(_helper.IsActive).ToList();
        }

        private void IncrementJackpot(int count)
        {
            // Nothing changes while cancellation is requested, so the count and the animation stay
            // as they were.
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;

            var previousJackpotId = _animItemsCount;
            _animItemsCount += count;

            // Runs in order: previously lit items drop to the land state, then the new current
            // item plays top 1 and then top 2. Example: previous 2 plus count 3 gives 5, so items
            // 4, 3 and 2 land and item 5 animates.
            _quickHitActivator.Action = new SequenceInterval(
                GetDisableAnimAction(_animItemsCount, previousJackpotId),
                _jackpotItems[_animItemsCount].PostStateMachineEventAndWait(JackpotAnimActiveTop1StateId),
                _jackpotItems[_animItemsCount].PostStateMachineEventAndWait(JackpotAnimActiveTop2StateId));
                
            _quickHitActivator.Start();
        }

        private FuncIntervalAction GetDisableAnimAction(int currentJackpotId, int previousJackpotId)
        {
            return new FuncIntervalAction((() =>
            {
                // Walks downward from current minus one to previous inclusive; a zero step leaves
                // the range empty, so no item lands.
                for (var i = currentJackpotId - 1; i >= previousJackpotId; i--)
                {
                    _jackpotItems[i].PostStateMachineEvent(JackpotAnimRfLandStateId);
                }
            }), true);
        }

        #region - Bonus restore -

        public void Handle(Slot166BonusRestoreEvent message)
        {
            if (MachineEnvironment.CancellationTokenSource.IsCancellationRequested) return;

            // Restore sets the count outright, with no land or step animation for the items in
            // between.
            _animItemsCount = message.ItemsCount;
            _quickHitActivator.Action = GetQuickHitAction(_animItemsCount + 5);
            _quickHitActivator.Start();
        }

        #endregion

        #endregion

        #endregion
    }

    #endregion
}

/*
 * Jackpot display that maps each jackpot item to a scene node. It switches those nodes between
 * default, dimmed and anim states on bonus jackpot change and win, bonus cancel and finish, and
 * the start and end of free spins. Counters use a centering line of 50 cloned text cells.
 * Subscribe registers the component with the event aggregator for its listener events, and
 * Unsubscribe removes it. Initialize must run before any handler, because it builds the node
 * array.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using TelmeRia.Slot.SlotCommon.Slot171;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.ShiftedCounter;

namespace TelmeRia.Slot.Slot.Slot171
{
    internal class Slot171JackpotComponent : Slot125JackpotComponent,
        IListener<Slot171Events.BonusJackpotChange>,
        IListener<Slot171Events.BonusJackpotWin>,
        IListener<SlotEvents.BonusCanceled>
    {
        private ControlNode[] _jackpotObjects;

        public Slot171JackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
            : base(jackpotProgressiveIds, slotConfig)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _jackpotObjects = new ControlNode[JackpotItems.Length];
            for (var i = 0; i < JackpotItems.Length; i++)
            {
                // The mapping is reversed: with 4 items, index 0 gets node "jackpot_3" and index 3
                // gets "jackpot_0".
                var idx = _jackpotObjects.Length - i - 1;
                _jackpotObjects[i] = MachineEnvironment.SlotScene.FindById<ControlNode>($"jackpot_{idx}");
            }
        }

        protected override LineCells GetCountingLine(CellPropsProvider cellPropsProvider,
            AbstractNode jpHolder,
            ContainerNode counterHolder,
            BitmapTextNode sample)
        {
            // Fifty text cells are cloned from the sample into the counter holder.
            var clonedTexts = GetClonedTexts(sample, counterHolder, 50);
            return new HolderCenteringLineCells(counterHolder.BoundingRect.Size(), sample.BoundingRect.Size(),
                JackpotConfig.JackpotShiftDuration, clonedTexts, cellPropsProvider);
        }

        #region overrides

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// Left empty, so the base free-spins button setup does not run.
        /// </summary>
        protected override void InitializeFreeSpinsButtons(){}

        #endregion


        #region IListener

        public virtual void Handle(Slot171Events.BonusJackpotChange message)
        {
            // The changed jackpot is shown as default and all others are dimmed.
            SetJackpotItemsToState(message.JackpotId, "default", "dimmed");
        }

        public virtual void Handle(Slot171Events.BonusJackpotWin message)
        {
            // JackpotId is used directly as an index into the reversed array. It must lie between
            // 0 and the item count minus 1, and id 0 animates node "jackpot_{n-1}".
            _jackpotObjects[message.JackpotId]
                .PostStateMachineEvent("anim");
        }

        public void Handle(SlotEvents.BonusCanceled message)
        {
            SetJackpotItemsToState();
        }

        public override void Handle(SlotEvents.BonusFinished e)
        {
            // The nodes go back to default before the base finish handling runs.
            SetJackpotItemsToState();
            base.Handle(e);
        }

        protected override void OnFreeSpinsStarted(int count)
        {
            base.OnFreeSpinsStarted(count);
            // All jackpots are dimmed for the length of free spins, and OnFreeSpinsEnded restores
            // them to default.
            SetJackpotItemsToState("dimmed");
        }

        protected override void OnFreeSpinsEnded(Monosyne.Events.Event e)
        {
            base.OnFreeSpinsEnded(e);
            SetJackpotItemsToState();
        }

        #endregion

        /// <summary>
        /// Loops over JackpotItems.Length, which is the array length set in Initialize.
        /// </summary>
        protected void SetJackpotItemsToState(string state = "default")
        {
            for (var i = 0; i < JackpotItems.Length; i++)
            {
                _jackpotObjects[i]
                    .PostStateMachineEvent(state);
            }
        }

        /// <summary>
        /// With 4 items and a focused id of 2, index 2 gets the focused state and 0, 1 and 3 get
        /// the others state. An id outside the range gives every node the others state.
        /// </summary>
        protected void SetJackpotItemsToState(int focusedJackpotId, string focusedState = "default",
            string othersState = "dimmed")
        {
            for (var i = 0; i < JackpotItems.Length; i++)
            {
                _jackpotObjects[i]
                    .PostStateMachineEvent(i == focusedJackpotId ? focusedState : othersState);
            }
        }
    }
}

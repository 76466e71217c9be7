using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// StickyWildComponent's re-spin counterpart: before each re-spin, and at once on recovery into re-spins, a
    /// sticky entity is laid over every cell the spin result restores (restoredIconsIndexes, row-major) whose
    /// icon is one of the sticky wilds, so it stays while the reels spin under it. The sticky entities are
    /// cleared when re-spins end.
    /// </summary>
    public class ReSpinStickyWildComponent : SlotComponent
    {
        protected readonly List<int> _stickyWildIndexes;
        protected BaseReelsGame _reelsGame;
        protected ReelEngine _reelEngine;
        protected IGraphicsSlotParams _slotParams;

        public ReSpinStickyWildComponent(List<int> stickyWildIndexes)
        {
            _stickyWildIndexes = stickyWildIndexes;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _reelEngine = context.ReelsGame.ReelEngine;
            _slotParams = context.SlotParams;
        }

        public override void Unload(LoadContext context)
        {
            _reelsGame = null;
            _reelEngine = null;
            _slotParams = null;
            base.Unload(context);
        }

        public override void Initialize()
        {
            base.Initialize();
            var logic = _reelsGame.GameLogic;
            logic.ReSpinToMakeRequest.Action = new SequenceInterval(new AbstractIntervalAction[] { logic.ReSpinToMakeRequest.Action, new LazyAction(CreateStickyWildAction) });
            logic.LastReSpinToMakeRequest.Action = new SequenceInterval(new AbstractIntervalAction[] { logic.LastReSpinToMakeRequest.Action, new LazyAction(CreateStickyWildAction) });
            logic.IdleToReSpinRecovery.Action = new LazyAction(CreateStickyWildAction);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _reelsGame.GameLogic.EndReSpin.Entering += RemoveStickyWilds;
        }

        public override void Unsubscribe()
        {
            _reelsGame.GameLogic.EndReSpin.Entering -= RemoveStickyWilds;
            base.Unsubscribe();
        }

        protected AbstractIntervalAction CreateStickyWildAction()
        {
            var action = new EmptyIntervalAction();
            var restoredIconsIndexes = SpinResult.restoredIconsIndexes;
            if (restoredIconsIndexes == null)
            {
                return action;
            }

            return InitStickyWildAction(restoredIconsIndexes, SpinResult.viewReels, action);
        }

        /// <summary>
        /// Adds to the action a sticky wild of its own icon for every restored sticky-wild cell that has none
        /// yet; the action lasts that wild's animation.
        /// </summary>
        protected virtual EmptyIntervalAction InitStickyWildAction(List<int> restoredIconsIndexes, List<List<int>> viewReels, EmptyIntervalAction action)
        {
            foreach (var index in restoredIconsIndexes)
            {
                var reelIndex = index % _slotParams.ReelCount;
                var lineIndex = index / _slotParams.ReelCount;
                var id = viewReels[lineIndex][reelIndex];
                if (!_stickyWildIndexes.Contains(id) || _reelEngine.GetStickyIconEntity(reelIndex, lineIndex) != null)
                {
                    continue;
                }

                action.Beginning += () => _reelEngine.CreateStickyWildEntity(reelIndex, lineIndex, id, _reelEngine.IconModel);
                action.DurationInMilliseconds = _reelEngine.IconModel.Icon(id, true, 0).CollectParallelAction(string.Empty).DurationInMilliseconds;
            }

            return action;
        }

        private void RemoveStickyWilds()
        {
            _reelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
        }
    }
}

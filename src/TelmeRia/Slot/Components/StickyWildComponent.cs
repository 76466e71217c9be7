using System.Collections.Generic;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Keeps the wild StickyWildId in place during free spins: after each free-spin request, and at once on
    /// recovery into free spins, a sticky entity is laid over every cell the spin result restores
    /// (restoredIconsIndexes, row-major), so it stays while the reels spin under it. The sticky entities are
    /// cleared when free spins end.
    /// </summary>
    public class StickyWildComponent : SlotComponent
    {
        protected BaseReelsGame _reelsGame;
        protected IGraphicsSlotParams _slotParams;

        public StickyWildComponent(int stickyWildId)
        {
            StickyWildId = stickyWildId;
        }

        public int StickyWildId { get; }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _reelsGame = context.ReelsGame;
            _slotParams = context.SlotParams;
        }

        public override void Unload(LoadContext context)
        {
            _reelsGame = null;
            _slotParams = null;
            base.Unload(context);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The free-spin request runs first; the sticky step reads the spin result of that moment.
            _reelsGame.GameLogic.FreeSpinToMakeRequest.Action = new SequenceInterval(new AbstractIntervalAction[] { _reelsGame.GameLogic.FreeSpinToMakeRequest.Action, new LazyAction(CreateStickyWildAction) });
            _reelsGame.GameLogic.IdleToFreeSpinsRecovery.Action = new LazyAction(CreateStickyWildAction);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _reelsGame.GameLogic.EndFreeSpin.Entering += RemoveStickyWilds;
        }

        public override void Unsubscribe()
        {
            _reelsGame.GameLogic.EndFreeSpin.Entering -= RemoveStickyWilds;
            base.Unsubscribe();
        }

        /// <summary>
        /// The action laying the sticky wilds of the current spin result; with no restored indexes an empty
        /// action of default length.
        /// </summary>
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
        /// Adds to the action a sticky wild for every restored cell that has none yet; the action lasts one
        /// wild animation.
        /// </summary>
        protected virtual EmptyIntervalAction InitStickyWildAction(List<int> restoredIconsIndexes, List<List<int>> viewReels, EmptyIntervalAction action)
        {
            var engine = _reelsGame.ReelEngine;
            foreach (var index in restoredIconsIndexes)
            {
                var reelIndex = index % _slotParams.ReelCount;
                var lineIndex = index / _slotParams.ReelCount;
                if (engine.GetStickyIconEntity(reelIndex, lineIndex) != null)
                {
                    continue;
                }

                action.Beginning += () => engine.CreateStickyWildEntity(reelIndex, lineIndex, StickyWildId, engine.IconModel);
                action.DurationInMilliseconds = engine.IconModel.Icon(StickyWildId, true, 0).CollectParallelAction(string.Empty).DurationInMilliseconds;
            }

            return action;
        }

        private void RemoveStickyWilds()
        {
            _reelsGame.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
        }
    }
}

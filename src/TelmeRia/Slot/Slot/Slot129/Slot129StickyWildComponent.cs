using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// Keeps wilds stuck on the reels through free spins, as Slot170's sticky icon component for
    /// one engine: each spin request lays the sticky wild over every cell the response names in
    /// StickyIndexes that holds none yet, recovery lays them all again without animation, and the
    /// end of free spins clears them.
    /// </summary>
    public class Slot129StickyWildComponent : SlotComponent
    {
        protected readonly BaseStickyWildHelper _helper;

        public Slot129StickyWildComponent(BaseStickyWildHelper helper)
        {
            _helper = helper;
        }

        public override void Initialize()
        {
            base.Initialize();
            _helper.Initialize(MachineEnvironment);
        }

        public override void Subscribe()
        {
            GameStateMachine.MakeRequest.ParamedEntering += MakeRequestOnParamedEntering;
            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedEntering += EndFreeSpin;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntering -= MakeRequestOnParamedEntering;
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedEntering -= EndFreeSpin;
            }
        }

        /// <summary>
        /// New sticky cells get the sticky wild with its animation; cells that hold one already are
        /// left as they are.
        /// </summary>
        protected void MakeRequestOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            if (!IsStickingActive(current, previous))
                return;

            var reelEngine = MachineEnvironment.ReelEngine;
            foreach (var cell in StickyCells(current))
            {
                if (reelEngine.GetStickyIconEntity(cell.Key, cell.Value, _helper.StickyIconIndex) == null)
                    reelEngine.StartAnimation(CreateStickyWild(cell.Key, cell.Value), string.Empty);
            }
        }

        protected virtual void FreeSpinRecoveryParamedEntered(SpinResponse current, SpinResponse previous)
        {
            if (!_helper.IsActive(current))
                return;

            foreach (var cell in StickyCells(current))
                CreateStickyWild(cell.Key, cell.Value);
        }

        protected virtual void EndFreeSpin(SpinResponse current, SpinResponse previous)
        {
            if (!_helper.IsActive(current))
                return;

            MachineEnvironment.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
        }

        protected virtual bool IsStickingActive(SpinResponse current, SpinResponse previous)
        {
            return _helper.IsActive(current);
        }

        /// <summary>
        /// Reel and row of each sticky index, row-major over the reels: with 5 reels, 12 is reel 2,
        /// row 2.
        /// </summary>
        private IEnumerable<KeyValuePair<int, int>> StickyCells(SpinResponse response)
        {
            var reelCount = MachineEnvironment.SlotParams.ReelCount;
            foreach (var stickyIndex in response.StickyIndexes ?? new List<int>())
                yield return new KeyValuePair<int, int>(stickyIndex % reelCount, stickyIndex / reelCount);
        }

        private Monosyne.Entities.Entity CreateStickyWild(int reel, int row)
        {
            var reelEngine = MachineEnvironment.ReelEngine;
            var position = _helper.GetPosition(reel, row, reelEngine.ReelConfig.SymbolSize, reelEngine.ReelConfig.Offset);
            return reelEngine.CreateStickyWildIconEntity(reel, row, _helper.StickyIconIndex, position);
        }
    }
}

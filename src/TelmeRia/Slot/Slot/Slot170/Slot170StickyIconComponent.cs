/*
 * Places sticky wild icons on the first reel engine during free spins. Each sticky index is split
 * by the reel count into r = index % columns and c = index / columns, and the helper turns that
 * pair into a screen position. On free-spin recovery it recreates every sticky icon; after each
 * stop, Run creates and animates only the missing ones. On entering the end of free spins it
 * clears all sticky entities. Each path first checks the helper's IsActive. Initialize must run
 * first, because it caches the column count and the engine.
 */
namespace TelmeRia.Slot.Slot.Slot170
{
    using System.Linq;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.BaseGame.GameStateMachine.States;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.MultiEngine;
    using Monosyne.Entities;
    using Monosyne;
    using ReelsEngine.V2ToV3Migration;
    using Slot129;
    using Slots.Common.Utils;

    internal class Slot170StickyIconComponent : MultiEngineStickyIconComponent, IRunnerComponent
    {
        private readonly BaseStickyWildHelper _helper;
        private int _slotColumns;
        private ReelEngine _reelEngine;

        public Slot170StickyIconComponent(BaseStickyWildHelper helper)
            : base()
        {
            _helper = helper;
        }

        public override void Initialize()
        {
            // The helper is initialized with the environment before any IsActive, StickyIconIndex
            // or GetPosition call.
            _helper.Initialize(MachineEnvironment);
            _slotColumns = MultiEnviroment.SlotParams.ReelCount;
            _reelEngine = MultiEnviroment.MultiReelEngines.ReelEngines[0];
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.FreeSpinRecovery.ParamedEntered += FreeSpinRecoveryParamedEntered;
            GameStateMachine.EndOfFreeSpins.ParamedEntering += EndFreeSpin;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpinRecovery.ParamedEntered -= FreeSpinRecoveryParamedEntered;
                GameStateMachine.EndOfFreeSpins.ParamedEntering -= EndFreeSpin;
            }

            base.Unsubscribe();
        }

        protected virtual void FreeSpinRecoveryParamedEntered(SpinResponse current, SpinResponse previous)
        {
            if (!_helper.IsActive(current))
            {
                return;
            }

            var stickyWildIconId = _helper.StickyIconIndex;
            foreach (var stickyIndex in current.StickyIndexes)
            {
                // For example, with 5 columns, index 7 gives r = 2 and c = 1.
                var r = stickyIndex % _slotColumns;
                var c = stickyIndex / _slotColumns;
                var symbolSize = _reelEngine.ReelConfig.SymbolSize;
                var offset = _reelEngine.ReelConfig.Offset;
                var position = _helper.GetPosition(r, c, symbolSize, offset);
                // Recovery creates entities without starting an animation or playing a sound.
                _reelEngine.CreateStickyWildIconEntity(r, c, stickyWildIconId, position);
            }
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            if (!IsStickingActive(current, previous))
            {
                return;
            }

            var stickyWildIconId = _helper.StickyIconIndex;
            var stickyWildSound = MachineEnvironment.IconModel.GetIconSound(3);
            // Icon sound 3 is stopped once before the loop and played again for each icon that is
            // newly created.
            stickyWildSound.Stop();
            foreach (var stickyIndex in current.StickyIndexes)
            {
                var r = stickyIndex % _slotColumns;
                var c = stickyIndex / _slotColumns;
                var stickyIconEntity = _reelEngine.GetStickyIconEntity(r, c, stickyWildIconId);
                // Icons that already exist from earlier spins are skipped, so only the ones new
                // since the last stop are created and animated.
                if (stickyIconEntity == null)
                {
                    var symbolSize = _reelEngine.ReelConfig.SymbolSize;
                    var offset = _reelEngine.ReelConfig.Offset;
                    var position = _helper.GetPosition(r, c, symbolSize, offset);
                    var sticyEntity = _reelEngine.CreateStickyWildIconEntity(r, c, stickyWildIconId, position);
                    _reelEngine.StartAnimation(sticyEntity, string.Empty);
                    stickyWildSound.Play();
                }
            }
        }

        protected virtual void EndFreeSpin(SpinResponse current, SpinResponse previous)
        {
            if (!_helper.IsActive(current))
            {
                return;
            }

            // All sticky icon entities on engine 0 are removed, whatever their icon id.
            _reelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
        }

        protected virtual bool IsStickingActive(SpinResponse current, SpinResponse previous)
        {
            // All four conditions must hold. For example, a response with CurrentFreeSpins of 0
            // returns false, so no icons are added on that stop.
            return _helper.IsActive(current) &&
                previous != null &&
                current.CurrentFreeSpins != 0 &&
                current.StickyIndexes.Any();
        }
    }
}

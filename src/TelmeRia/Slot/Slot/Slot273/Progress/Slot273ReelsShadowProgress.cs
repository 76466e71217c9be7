/*
 * Shows or hides a shadow over the reel set that is currently in play. SetProgress plays the reel
 * shadow's default animation, without awaiting it, whenever a current response exists.
 * SetProgressAsync plays the active animation once any chest progressive has reached its size. The
 * shadow node is found by breadth-first search in two stages: first the reel object named by
 * formatting SlotObjectNamePattern with the engine index, then the child named ReelShadowName
 * inside it. The engine index is the regular engine's active game zone, remapped through
 * FreeSpinsIndexMapping while free spins are present.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Chest;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Shared.Slot.Components.ProgressAccumulator;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot237.Progress.Data;
using TelmeRia.Slot.SlotCommon.Slot237;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot273.Progress
{
    public class Slot273ReelsShadowProgress : IProgress<Slot237ProgressData>
    {
        private readonly ISlot273ChestConfig _chestConfig;
        private readonly Slot273RegularConfig _regularConfig;
        private readonly Slot273FreeSpinsConfig _freeSpinsConfig;
        private readonly Slot273SwitcherConfig _switcherConfig;
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot273ReelsShadowProgress(IResponseProvider<SpinResponse> responseProvider, ISlot273ChestConfig chestConfig, IFramePulse framePulse, ISlotSceneProvider slotSceneProvider,
            Slot273SwitcherConfig switcherConfig, Slot273FreeSpinsConfig freeSpinsConfig, Slot273RegularConfig regularConfig)
        {
            _responseProvider = responseProvider;
            _chestConfig = chestConfig;
            _framePulse = framePulse;
            _slotSceneProvider = slotSceneProvider;
            _switcherConfig = switcherConfig;
            _freeSpinsConfig = freeSpinsConfig;
            _regularConfig = regularConfig;
        }

        public void SetProgress(Slot237ProgressData data)
        {
            if (_responseProvider.Current != null)
            {
                // The returned task is not awaited, so this call returns before the animation
                // ends.
                _framePulse.StartActionAsync(GetReelUnshadowAnimation());
            }
        }

        public async Task SetProgressAsync(Slot237ProgressData data, CancellationToken token)
        {
            // Current must be non-null here. The ids are checked in configured order.
            foreach (var progressiveId in _chestConfig.ChestProgressiveIds)
            {
                var progressState = _responseProvider.Current.GetProgressiveState(progressiveId);

                // The check uses greater than or equal, so a chest filled past its size also
                // triggers the shadow. Example: a progress of 10 with a size of 10 counts as full.
                if (progressState.currentProgress >= progressState.progressiveSize)
                {
                    await _framePulse.StartActionAsync(GetReelShadowAnimation(), token);
                    // Returning after the first full chest means the shadow plays once per call,
                    // even if several chests are full.
                    return;
                }
            }
        }

        private AbstractIntervalAction GetReelShadowAnimation()
        {
            return GetCurrentReelShadowNode().GetAnimation("active");
        }

        private AbstractIntervalAction GetReelUnshadowAnimation()
        {
            return GetCurrentReelShadowNode().GetAnimation("default");
        }

        private AbstractNode GetCurrentReelShadowNode()
        {
            var reelId = string.Format(_switcherConfig.SlotObjectNamePattern, GetCurrentReelEngineIndex());
            var reelNode = _slotSceneProvider.SlotScene.BfSearch<AbstractNode>(reelId);
            return reelNode.BfSearch<AbstractNode>(_chestConfig.ReelShadowName);
        }

        private int GetCurrentReelEngineIndex()
        {
            var index = _responseProvider.Current.GetActiveGameZone(_regularConfig.RegularEngineIndex);

            if (_responseProvider.Current.FreeSpins.Count > 0)
            {
                // Example: active zone 2 during free spins uses FreeSpinsIndexMapping[2] as the
                // reel index. Outside free spins, 2 is used as is.
                index = _freeSpinsConfig.FreeSpinsIndexMapping[index];
            }

            return index;
        }
    }
}

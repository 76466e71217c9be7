/*
 * Switches the scene between the regular, free-spin and respin modes. On first use it lazily
 * builds a Slot252SlotSwitcher from one activation info per mode. Each info pairs the mode's reel
 * engines, chosen by config indexes, with its scene node "slot_{modeId}". Free spins reuse the
 * regular node, and respins use their own. Every switch posts the mode id as a state-machine event
 * to the "SceneSwitcher" node first, then asks the switcher to change mode. A switch to respins is
 * dropped when the current stage's cancellation token has already been triggered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot252.SlotSwitcher;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot264.SlotSwitcher
{
    public class Slot264SlotSwitcherController : ISlotSwitcherController
    {
        private readonly TelmeRia.Slot.Scene.ISlotSceneProvider _sceneProvider;
        private readonly TelmeRia.Slot.MultiEngine.SlotSwitch.ISlotSwitchEngineConfig _switchConfig;
        private readonly TelmeRia.Shared.Slot.MultiEngine.IMultiReelEngine _reelEngine;
        private readonly Slots.Common.StagesBase.IStageHolder _stageHolder;
        /// <summary>
        /// Both fields are lazy, so the scene lookups and the switcher's Initialize run on the
        /// first switch call rather than in the constructor. After that, the same switcher and node
        /// are reused.
        /// </summary>
        private readonly Lazy<TelmeRia.Slot.MultiEngine.SlotSwitch.ISlotSwitcher> _switcher;
        private readonly Lazy<AbstractNode> _switcherObject;

        public Slot264SlotSwitcherController(
            ISlotSceneProvider sceneProvider,
            ISlotSwitchEngineConfig switchConfig,
            IMultiReelEngine reelEngine,
            IStageHolder stageHolder)
        {
            _sceneProvider = sceneProvider;
            _switchConfig = switchConfig;
            _reelEngine = reelEngine;
            _stageHolder = stageHolder;

            _switcher = new Lazy<TelmeRia.Slot.MultiEngine.SlotSwitch.ISlotSwitcher>(CreateSwitcher);
            _switcherObject = new Lazy<AbstractNode>(() => _sceneProvider.SlotScene.FindById<AbstractNode>("SceneSwitcher"));
        }

        private    TelmeRia.Slot.MultiEngine.SlotSwitch.ISlotSwitcher CreateSwitcher()
        {
            var regularScene = GetSlotModeObject(_switchConfig.RegularSlotMode);
            // No separate node is looked up for free spins, because that mode is activated with
            // the regular node.
            var RESpinScene = GetSlotModeObject(_switchConfig.RespinSlotMode);

            var activationInfos = new List<SlotActivationInfo>
            {
                GetActivationInfo(_switchConfig.RegularSlotMode, regularScene),
                GetActivationInfo(_switchConfig.FreeSpinSlotMode, regularScene),
                GetActivationInfo(_switchConfig.RespinSlotMode, RESpinScene)
            };

            // Initialize is called here, before the switcher is returned, so the first Switch call
            // gets a ready switcher.
            var switcher = new Slot252SlotSwitcher(activationInfos);
            switcher.Initialize();

            return switcher;
        }

        private AbstractNode GetSlotModeObject(int modeId)
        {
            // For example, mode id 3 resolves to the node with id "slot_3".
            return _sceneProvider.SlotScene.FindById<AbstractNode>($"slot_{modeId}");
        }

        private SlotActivationInfo GetActivationInfo(int modeId, params AbstractNode[] objects)
        {
            // Each info bundles the mode id, its engines, its nodes and the strings "show" and
            // "hide".
            return new SlotActivationInfo(modeId, GetSlotModeEngines(modeId), GetSlotModeObjects(objects), "show", "hide");
        }

        private IReadOnlyList<ReelEngine> GetSlotModeEngines(int modeId)
        {
            // The config indexes select entries of ReelEngines, so indexes [0, 1] give
            // ReelEngines[0] and ReelEngines[1]. An out-of-range index throws when ToList runs.
            return _switchConfig.GetModeEngineIndexes(modeId)
                                .Select(i => _reelEngine.ReelEngines[i])
                                .ToList();
        }

        private IReadOnlyList<AbstractNode> GetSlotModeObjects(params AbstractNode[] objects)
        {
            // The params array is copied into a new list, so the returned list does not share the
            // caller's array.
            return new List<AbstractNode>(objects);
        }

        public  void SwitchToRegular()
        {
            // The event name is the mode id as a decimal string, so mode 1 posts "1". It is posted
            // before the switcher changes mode.
            _switcherObject.Value.PostStateMachineEvent(_switchConfig.RegularSlotMode.ToString());
            _switcher.Value.Switch(_switchConfig.RegularSlotMode);
        }
        public  void SwitchToReSpins()
        {
            // Only the respin switch checks cancellation. If the current stage is cancelled,
            // neither the event nor the switch happens.
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;

            if (cancellationToken.IsCancellationRequested)
                return;
            
            _switcherObject.Value.PostStateMachineEvent(_switchConfig.RespinSlotMode.ToString());
            _switcher.Value.Switch(_switchConfig.RespinSlotMode);
        }

        public  void SwitchToFreeSpins()
        {
            // Follows the same event-then-switch order as the regular switch, with no cancellation
            // check.
            _switcherObject.Value.PostStateMachineEvent(_switchConfig.FreeSpinSlotMode.ToString());
            _switcher.Value.Switch(_switchConfig.FreeSpinSlotMode);
        }
    }
}

/*
 * Switches the slot between its regular and respin modes. The switcher is built on the first
 * switch call. For each mode it finds the scene node "slot_{modeId}" and the reel engines at the
 * indexes the config lists, wraps them in activation info and initializes a Slot253SlotSwitcher
 * holding both. Later calls reuse that same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.SlotSwitcher;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot262.SlotSwitcher
{
    internal class Slot262SlotSwitcherController : ISlotSwitcherController
    {
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly ISlotSwitchEngineConfig _switchConfig;
        private readonly IMultiReelEngine _reelEngine;
        /// <summary>
        /// Lazy, so the scene and the engines are looked up only when the first switch happens, not
        /// at construction.
        /// </summary>
        private readonly Lazy<ISlotSwitcher> _switcher;

        public Slot262SlotSwitcherController(ISlotSceneProvider sceneProvider, ISlotSwitchEngineConfig switchConfig, IMultiReelEngine reelEngine)
        {
            _sceneProvider = sceneProvider;
            _switchConfig = switchConfig;
            _reelEngine = reelEngine;
            _switcher = new Lazy<ISlotSwitcher>(CreateSwitcher);
        }

        private ISlotSwitcher CreateSwitcher()
        {
            var regularObject = GetSlotModeObject(_switchConfig.RegularSlotMode);
            var respinObject = GetSlotModeObject(_switchConfig.RespinSlotMode);
            var switcher = new Slot253SlotSwitcher(new List<SlotActivationInfo>
            {
                GetActivationInfo(_switchConfig.RegularSlotMode, regularObject),
                GetActivationInfo(_switchConfig.RespinSlotMode, respinObject),
            });
            switcher.Initialize();
            return switcher;
        }

        /// <summary>
        /// The params array lets one mode hold several nodes, though each mode here passes one.
        /// "show" and "hide" are passed as fixed names alongside the mode id.
        /// </summary>
        private SlotActivationInfo GetActivationInfo(int modeId, params AbstractNode[] objects)
        {
            return new SlotActivationInfo(
                modeId,
                GetSlotModeEngines(modeId),
                GetSlotModeObjects(objects),
                "show",
                "hide");
        }

        private IReadOnlyList<ReelEngine> GetSlotModeEngines(int modeId)
        {
            // Maps config indexes to engines: indexes [0, 2] give ReelEngines[0] and
            // ReelEngines[2]. An index past the end of the list throws.
            return _switchConfig.GetModeEngineIndexes(modeId).Select(i => _reelEngine.ReelEngines[i]).ToList();
        }

        private AbstractNode GetSlotModeObject(int modeId)
        {
            // Mode 2 looks up "slot_2" in the slot scene.
            return _sceneProvider.SlotScene.FindById<AbstractNode>($"slot_{modeId}");
        }

        private IReadOnlyList<AbstractNode> GetSlotModeObjects(params AbstractNode[] objects)
        {
            return new List<AbstractNode>(objects);
        }

        public void SwitchToRegular()
        {
            _switcher.Value.Switch(_switchConfig.RegularSlotMode);
        }

        public void SwitchToFreeSpins()
        {
        }

        public void SwitchToReSpins()
        {
            _switcher.Value.Switch(_switchConfig.RespinSlotMode);
        }
    }
}

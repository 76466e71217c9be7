/*
 * Switches the slot scene between regular and free-spin presentation. The switcher is built lazily
 * on the first SwitchToRegular or SwitchToFreeSpins call, which is when the scene nodes are looked
 * up by id, and every later call reuses it. Each of three node groups gets one activation info per
 * mode, and every group's list is shared by both of its infos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using Monosyne.Scene.V3;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot272.SlotSwitcher
{
    internal class Slot272SlotSwitcherController : ISlotSwitcherController
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly ISlotSwitcherConfig _switchConfig;

        private readonly Lazy<ISlotSwitcher>
            _switcher;
        
        public Slot272SlotSwitcherController(ISlot272BattleConfig battleConfig, ISlotSceneProvider sceneProvider,
            ISlotSwitcherConfig switchConfig)
        {
            _battleConfig = battleConfig;
            _sceneProvider = sceneProvider;
            _switchConfig = switchConfig;
            _switcher = new Lazy<ISlotSwitcher>(CreateSwitcher);
        }

        private ISlotSwitcher CreateSwitcher()
        {
            var animEngines = new[] {"slot_0", "anim_engine"}.Select(id => _sceneProvider.SlotScene.FindById<AbstractNode>(id)).ToList();
            var battleHolders = new[] {_battleConfig.HunterCounterHolderName, _battleConfig.MonsterCounterHolderName}
                .Select(id => _sceneProvider.SlotScene.FindById<AbstractNode>(id)).ToList();
            var scatterCounters = new[] {"fsCollectCounter", "fsBattleCounter"}.Select(id => _sceneProvider.SlotScene.FindById<AbstractNode>(id)).ToList();
            // Example of the resulting states: switching to regular first deactivates the
            // free-spin infos, so the animation nodes get default, and then activates the regular
            // infos, so they end with base_game. Battle holders get default twice and scatter
            // counters get hide twice. Switching to free spins ends with free_spins, show and
            // show.
            var switcher = new Slot272SlotSwitcher(new List<SlotActivationInfo>
            {
                GetActivationInfo(_switchConfig.RegularSlotMode, animEngines, "base_game", "default"),
                GetActivationInfo(_switchConfig.FreeSpinSlotMode, animEngines, "free_spins", "default"),
                GetActivationInfo(_switchConfig.RegularSlotMode, battleHolders, "default", "show"),
                GetActivationInfo(_switchConfig.FreeSpinSlotMode, battleHolders, "show", "default"),
                GetActivationInfo(_switchConfig.RegularSlotMode, scatterCounters, "hide", "show"),
                GetActivationInfo(_switchConfig.FreeSpinSlotMode, scatterCounters, "show", "hide"),
            });
            switcher.Initialize();
            return switcher;
        }

        private SlotActivationInfo GetActivationInfo(int modeId, List<AbstractNode> scenes, string activateState, string deactivateState)
        {
            // Every info gets a new empty engine list, so switching modes posts node state events
            // and never touches reel engines.
            return new SlotActivationInfo(modeId, new List<ReelEngine>(), scenes, activateState, deactivateState);
        }
        
        public void SwitchToRegular()
        {
            _switcher.Value.Switch(_switchConfig.RegularSlotMode);
        }

        public void SwitchToFreeSpins()
        {
            _switcher.Value.Switch(_switchConfig.FreeSpinSlotMode);
        }

        public void SwitchToReSpins()
        {
        }
    }
}

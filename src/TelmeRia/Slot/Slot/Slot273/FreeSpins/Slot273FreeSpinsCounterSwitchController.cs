/*
 * Posts state events to the free-spin counter panel, which is found by its configured name on
 * first use. DisablePanel sends "default". SetPanelState fills the configured format with the
 * state id, so a format "s{0}" with id 2 posts "s2".
 */
using System;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot273.FreeSpins
{
    public class Slot273FreeSpinsCounterSwitchController
    {
        private readonly Slot273FreeSpinsConfig _config;

        private readonly Lazy<AbstractNode> _freeSpinsCounter;

        public Slot273FreeSpinsCounterSwitchController(
            ISlotSceneProvider slotSceneProvider,
            Slot273FreeSpinsConfig config)
        {
            _config = config;
            _freeSpinsCounter = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(_config.CounterComponentName));
        }
        
        public void DisablePanel()
        {
            _freeSpinsCounter.Value.PostStateMachineEvent("default");
        }

        public void SetPanelState(int stateId)
        {
            _freeSpinsCounter.Value.PostStateMachineEvent(string.Format(_config.CounterStateFormat, stateId));
        }
    }
}

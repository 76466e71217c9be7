/*
 * Switches the feature-bet panel node between the configured activate and deactivate states. The
 * node is found by its configured name on the first Activate or Deactivate, not at construction,
 * so the slot scene only has to exist by then.
 */
using System;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot273.FeatureBet
{
    public class Slot273FeatureBetPanelController
    {
        private readonly Lazy<AbstractNode> _featureBetPanel;
        
        private readonly ISlot273IndicatorStatesConfig _indicatorStatesConfig;

        public Slot273FeatureBetPanelController(
            ISlotSceneProvider slotSceneProvider,
            ISlot273FeatureBetIndicatorConfig indicatorConfig,
            ISlot273IndicatorStatesConfig indicatorStatesConfig)
        {
            _indicatorStatesConfig = indicatorStatesConfig;
            // Lazy runs the lookup once and then reuses the same node for every later call.
            _featureBetPanel = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(indicatorConfig.IndicatorNodeName));
        }

        public void Activate()
        {
            _featureBetPanel.Value.PostStateMachineEvent(_indicatorStatesConfig.Activate);
        }
        
        public void Deactivate()
        {
            _featureBetPanel.Value.PostStateMachineEvent(_indicatorStatesConfig.Deactivate);
        }
    }
}

/*
 * Shows the current feature-bet choice by posting a state-machine event named after its one-based
 * position.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Slot.Slot221.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot249.FeatureBet
{
    class Slot249FeatureBetIndicator : Slot221FeatureBetIndicator
    {                
        public Slot249FeatureBetIndicator(AbstractNode indicatorNode, AbstractButtonNode buttonNode,
            AbstractTextRendererNode indicatorText) : base(indicatorNode, buttonNode, indicatorText)
        {
        }

        public override void UpdateView(int featureBetId, long featureBetValue)
        {           
            // Shifted by one, so id 0 posts "1" and id 2 posts "3"; only the id decides which
            // state is shown.
            string displayValue = $"{(featureBetId + 1).ToString()}";
            _sceneObject.PostStateMachineEvent(displayValue);
        }
    }
}

/*
 * Two-choice popup for the feature bet, loaded from the scene resource named in the attribute.
 * InitializeComponents wires item0 as the disable choice and item1 as the enable choice, each
 * raising Selected with false or true, and finds their coins text nodes; SetFeatureBetValues must
 * run after it, since it writes into those nodes.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Slots.Common.Scene.Resources.Slot;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Unit = Monosyne.Unit;

namespace TelmeRia.Slot.Slot.Slot256.FeatureBet
{
    [SlotResource("slot/popups/feature_bet/scene.object")]
    public class Slot256FeatureBetPopup : PopupV3Layout<Unit>
    {
        private const string CoinsValueId = "coins_value";

        private ControlNode _sceneNode;
        private AbstractButtonNode _disableButton;
        private AbstractButtonNode _enableButton;
        private AbstractTextRendererNode _disabledValueText;
        private AbstractTextRendererNode _enabledValueText;

        public Slot256FeatureBetPopup(ContainerNode node)
            : base(node)
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _sceneNode = (ControlNode)_sceneObject;
            _sceneNode.PostStateMachineEvent("show");
            _disableButton = _sceneNode.FindById<AbstractButtonNode>("item0");
            _enableButton = _sceneNode.FindById<AbstractButtonNode>("item1");
            _disabledValueText = _disableButton.FindById<AbstractTextRendererNode>(CoinsValueId);
            _enabledValueText = _enableButton.FindById<AbstractTextRendererNode>(CoinsValueId);

            // Null-conditional call: a click with no subscriber does nothing.
            _disableButton.Clicked += () => Selected?.Invoke(false);
            _enableButton.Clicked += () => Selected?.Invoke(true);
        }

        public event Action<bool> Selected;

        public void SetFeatureBetValues(System.Collections.Generic.IList<double> values)
        {
            // Needs two values; more are accepted but only indices 0 and 1 are shown.
            if (values.Count < 2)
            {
                throw new ArgumentException("values count less then required");
            }
            // Invariant culture keeps a dot as decimal separator whatever the device locale, so
            // 1.5 shows as 1.5, not 1,5.
            _disabledValueText.TextRenderer.Text = values[0].ToString(System.Globalization.CultureInfo.InvariantCulture);
            _enabledValueText.TextRenderer.Text = values[1].ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

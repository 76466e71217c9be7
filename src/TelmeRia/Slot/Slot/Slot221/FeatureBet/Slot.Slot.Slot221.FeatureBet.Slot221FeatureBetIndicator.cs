/*
 * Wraps the feature bet indicator's node, button and text. Setting IsEnabled attaches or detaches
 * a click handler that re-raises clicks as ButtonPressed. UpdateView posts a state-machine state
 * built from the bet id and enabled flag, then shows the value in shortened form.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Components.FeatureBet;
using Slots.Common.Utils;
using AbstractNode = Monosyne.Scene.V3.AbstractNode;

namespace TelmeRia.Slot.Slot.Slot221.FeatureBet
{
    internal class Slot221FeatureBetIndicator : IFeatureBetIndicator
    {
        private readonly AbstractButtonNode _featureBetButton;
        protected readonly AbstractNode _sceneObject;
        private readonly AbstractTextRendererNode _indicatorText;
        protected bool _isActive;

        public event System.Action ButtonPressed;

        public bool IsEnabled
        {
            get => _isActive;
            set
            {
                // EnableButton still sees the old _isActive, so enabling twice subscribes only
                // once. _isActive must therefore be assigned after this branch.
                if (value)
                {
                    EnableButton();
                }
                else
                {
                    DisableButton();
                }
                _isActive = value;
            }
        }

        public Slot221FeatureBetIndicator(AbstractNode indicatorNode,
                                            AbstractButtonNode buttonNode,
                                            AbstractTextRendererNode indicatorText)
        {
            _sceneObject = indicatorNode;
            _featureBetButton = buttonNode;
            _indicatorText = indicatorText;
        }

        private void OnBetButtonPressed()
        {
            ButtonPressed?.Invoke();
        }

        public virtual void UpdateView(int featureBetId, long featureBetValue)
        {
            // Id 1 while active gives state "2", and while disabled gives "2_dis". The flag is
            // read at call time, so the view only reflects a change to IsEnabled on the next
            // UpdateView.
            var stateId = (featureBetId + 1) + (_isActive?string.Empty:"_dis");
            _sceneObject.PostStateMachineEvent(stateId);
            _indicatorText.TextRenderer.Text = featureBetValue.ToShortenedString();
        }

        private void EnableButton()
        {
            if (!_isActive)
            {
                _featureBetButton.Clicked += OnBetButtonPressed;
            }
        }

        private void DisableButton()
        {
            _featureBetButton.Clicked -= OnBetButtonPressed;
        }
    }
}

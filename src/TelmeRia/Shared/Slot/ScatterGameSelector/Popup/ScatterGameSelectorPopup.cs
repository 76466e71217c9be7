using System;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using TelmeRia.Slot.ScatterGameSelector;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.ScatterGameSelector.Popup
{
    /// <summary>
    /// The scatter game choice: the player presses one of its buttons once, the popup tells which
    /// (ButtonSelected), and when the server's answer is shown (ShowFinalAnimation) it closes with
    /// the game selected. The scene path is the first value given to the control factory.
    /// </summary>
    [DynamicSlotResource("{slot/popups/scatter/scene.object}")]
    public class ScatterGameSelectorPopup : PopupV3Layout<GameSelected>
    {
        public ScatterGameSelectorPopup(ContainerNode node) : base(node)
        {
        }

        public event Action<int> ButtonSelected;

        protected ButtonNode[] Buttons { get; private set; } = Array.Empty<ButtonNode>();

        /// <summary>
        /// The index of the pressed button, -1 until one is pressed.
        /// </summary>
        protected int SelectedButtonId { get; private set; } = -1;

        public void Configure(ScatterPopupConfigurationDto dto)
        {
            OnConfigure(dto);
        }

        protected virtual void OnConfigure(ScatterPopupConfigurationDto dto)
        {
            Buttons = Enumerable.Range(0, dto.ButtonCount)
                .Select(i => _sceneObject.FindById<ButtonNode>(string.Format(dto.ButtonNamePattern, i)))
                .ToArray();
            for (var i = 0; i < Buttons.Length; i++)
            {
                var index = i;
                Buttons[i].Clicked += () => OnButtonClicked(index);
            }
        }

        /// <summary>
        /// Only the first press counts: every button is disabled, the pressed one plays its
        /// "click" state, then the choice is told.
        /// </summary>
        private async void OnButtonClicked(int index)
        {
            if (SelectedButtonId >= 0)
                return;

            SelectedButtonId = index;
            foreach (var button in Buttons)
                button.Disabled = true;

            try
            {
                await AnimateSelectedButtonAsync();
            }
            catch (OperationCanceledException)
            {
                return;
            }

            ButtonSelected?.Invoke(index);
        }

        protected virtual Task AnimateSelectedButtonAsync()
        {
            return Buttons[SelectedButtonId].PostStateMachineEventAsync(DefaultPopupIds.Click, _cancelationToken);
        }

        public virtual void ShowFinalAnimation(GameSelected gameSelected)
        {
            Close(gameSelected);
        }
    }
}

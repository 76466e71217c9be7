/*
 * Shows and hides the feature-blast tooltip, tracking its state as the string default, show or
 * hide. While the tooltip is shown, any touch-up hides it. The exception is a logo click on an
 * already open tooltip, which makes the next touch-up be ignored once.
 */
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Slots.Common.SlotUi.FeatureBlast;

namespace TelmeRia.Slot.FeatureBlast
{
    internal class FeatureBlastTooltip
    {
        private readonly Game _game;
        private readonly IFeatureBlastTooltipItem _tooltip;
        private string _state;
        /// <summary>
        /// Set by a logo click. A fresh show clears it when it completes; if the tooltip was
        /// already open, the next touch-up consumes it instead, so tapping the logo on an open
        /// tooltip does not close it.
        /// </summary>
        private bool _isLogoClicked;

        public bool IsShowed => _state == "show";

        public FeatureBlastTooltip(IFeatureBlastTooltipItem tooltip, MachineEnvironment environment)
        {
            _tooltip = tooltip;
            _game = environment.Game;
            _state = "default";
        }

        public Task OnLogoClickedAsync()
        {
            _isLogoClicked = true;
            return ShowAsync();
        }

        public async Task ShowAsync()
        {
            if (!IsShowed)
            {
                await _tooltip.ShowTooltipAsync();
                _game.Platform.TouchPanel.Up += TouchPanelOnUpAsync;
                _isLogoClicked = false;
            }

            // The state becomes show only after the show animation has finished.
            _state = "show";
        }

        public void Deinitialize()
        {
            _game.Platform.TouchPanel.Up -= TouchPanelOnUpAsync;
        }

        private Task HideAsync()
        {
            return DeactivateAsync();
        }

        private async Task DeactivateAsync()
        {
            if (IsShowed)
            {
                _game.Platform.TouchPanel.Up -= TouchPanelOnUpAsync;
                await _tooltip.HideTooltipAsync();
            }

            _state = "hide";
        }

        private async void TouchPanelOnUpAsync(Monosyne.Input.Touch touch, Monosyne.Input.Touch touch1)
        {
            if (_isLogoClicked)
            {
                _isLogoClicked = false;
                return;
            }

            await HideAsync();
        }
    }
}

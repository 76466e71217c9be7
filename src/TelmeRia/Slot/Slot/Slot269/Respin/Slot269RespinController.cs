/*
 * Handles entering, restoring and leaving respins. It coordinates the win footer, lights, sticky
 * icons, slot mode switcher and respin panel. StartRespins and EndRespin switch between the respin
 * and regular slot modes named in the engine config. RestoreRespins only shows sticky icons,
 * lights and the panel again, without switching mode.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using TelmeRia.Slot.Slot.Slot269.Events;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot269.Respin
{
    internal class Slot269RespinController : IRespinController
    {
        private readonly ISlotSwitcher _switcher;
        private readonly IEventPublisher _publisher;

        private readonly ISlot253WinUpdater _updater;

        private readonly IRespinPanelController _panel;
        private readonly IStickyIconsController _sticky;
        private readonly IRespinLightsController _lights;
        private readonly ISlotSwitchEngineConfig _config;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot269RespinController(
            IRespinPanelController panel,
            ISlotSwitcher switcher,
            IResponseProvider<SpinResponse> response,
            ISlot253WinUpdater updater,
            IRespinLightsController lights,
            IStickyIconsController sticky,
            ISlotSwitchEngineConfig config,
            IEventPublisher publisher)
        {
            _panel = panel;
            _config = config;
            _lights = lights;
            _sticky = sticky;
            _updater = updater;
            _switcher = switcher;
            _response = response;
            _publisher = publisher;
        }

        public void StartRespins()
        {
            // The footer win is cleared only when no free spins are active. A respin started
            // during free spins therefore keeps the win the footer already shows.
            if (_response.Current.TotalFreeSpins == 0)
            {
                _updater.ResetWin();
            }

            _lights.ShowLights();
            _sticky.RestoreStickyIcons();
            _switcher.Switch(_config.RespinSlotMode);

            _panel.UpdateCounter(_response.Current.ReSpinCount);
        }

        /// <summary>
        /// Unlike StartRespins, this neither switches slot mode nor updates the respin counter.
        /// </summary>
        public void RestoreRespins()
        {
            _sticky.RestoreStickyIcons();
            _lights.ShowLights();
            _panel.Show();
        }

        public void EndRespin()
        {
            _updater.UpdateWin();

            _lights.HideLights();
            _sticky.UnstickIcons();
            _switcher.Switch(_config.RegularSlotMode);

            _panel.Hide();

            // Published last, after the regular mode is active again and the panel is hidden.
            _publisher.SendMessage<ReSpinEndAnimationCompleted>();
        }
    }
}

/*
 * Shows the free-spins counter in the footer's custom indicator slot by using a pet-themed panel.
 * The panel and the footer are supplied separately, and the panel is attached only once both exist
 * and it has no parent. Enabling or disabling free spins attaches or detaches the panel and
 * switches the footer indicator. Dispose releases the panel through the footer when there is one,
 * and directly otherwise.
 */
using ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe;
using Monosyne.Components;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Shared.Slot.Footer.FreeSpin
{
    public class PetWashMeFreeSpinsPanelStrategy : IFreeSpinsPanelStrategy
    {
        #region Ctor

        /// <summary>
        /// This only stores the panel; if the footer was set earlier, the panel is not attached
        /// until EnableFreeSpins(true) is called.
        /// </summary>
        public void SetFreeSpinsPanel(PetWashMeFreeSpinsPanelUiControl panelUiControl)
        {
            _panelUiControl = panelUiControl;
        }

        #endregion

        /// <summary>
        /// The parent check keeps the panel from being added a second time when it is already
        /// attached somewhere.
        /// </summary>
        public void SetSlotFooter(ISlotFooter slotFooter)
        {
            _slotFooter = slotFooter;
            if (_panelUiControl != null && _panelUiControl.Parent == null)
            {
                _slotFooter.CustomIndicatorHolder.AddChild(_panelUiControl);
            }
        }

        /// <summary>
        /// Without a footer there is nowhere to show the panel, so calls made before SetSlotFooter
        /// do nothing.
        /// </summary>
        public void EnableFreeSpins(bool enable)
        {
            if (_slotFooter == null)
                return;

            if (enable)
            {
                if (_panelUiControl != null && _panelUiControl.Parent == null)
                    _slotFooter.CustomIndicatorHolder.AddChild(_panelUiControl);
                _slotFooter.Indicator_CustomIndicator();
            }
            else
            {
                _slotFooter.Indicator_Empty();
                // Hiding the counter also detaches the panel; enabling again re-adds it.
                _slotFooter.CustomIndicatorHolder.RemoveChild(_panelUiControl);
            }
        }

        /// <summary>
        /// Only the counter value reaches the panel; the total and the multiplier are not used, and
        /// SetFreeSpinsPanel must have been called first.
        /// </summary>
        public void UpdateFreeSpinsCounter(int counter, long totalFreeSpins,
            int increasingFreeSpinMultiplier = 1)
        {
            _panelUiControl.SetFreeSpinsCounterValue(counter);
        }

        /// <summary>
        /// With a footer, the panel is removed using ComponentRemoveMode.Dispose; without one, the
        /// panel is disposed directly.
        /// </summary>
        public void Dispose()
        {
            if (_slotFooter != null)
                _slotFooter.CustomIndicatorHolder.RemoveChild(_panelUiControl, ComponentRemoveMode.Dispose);
            else
                _panelUiControl.Dispose();
        }

        #region Privates

        private ISlotFooter _slotFooter;
        private PetWashMeFreeSpinsPanelUiControl _panelUiControl;

        #endregion
    }
}

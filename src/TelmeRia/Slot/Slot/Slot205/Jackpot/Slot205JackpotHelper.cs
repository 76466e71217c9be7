using TelmeRia.Slot.Slot.Slot197.Jackpot;

namespace TelmeRia.Slot.Slot.Slot205.Jackpot
{
    /// <summary>
    /// Helper class for controlling the jackpot panel in the slot 205.
    /// </summary>
    public class Slot205JackpotHelper : Slot197JackpotHelper
    {
        /// <summary>
        /// Auto close time.
        /// </summary>
        public static int AutoClosePopupDelay { get; private set; }

        /// <inheritdoc cref="BaseJackpotHelper.JackpotsCount"/>
        public override int JackpotsCount => 4;

        /// <inheritdoc />
        public Slot205JackpotHelper(Slot205Config config)
        {
            // Stored in a static property so the popup can read it without a reference to the
            // helper; the most recently built helper sets the value for all popups.
            AutoClosePopupDelay = config.DelayAfterShowPopup;
        }
    }
}

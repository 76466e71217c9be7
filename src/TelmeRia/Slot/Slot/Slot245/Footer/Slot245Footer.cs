/*
 * Footer that shows the total win without lines, with one added switch for the inherited free-spin
 * flag.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot245.Footer
{
    internal class Slot245Footer : FooterWithTotalWinWithoutLines
    {
        #region Ctors

        public Slot245Footer ( bool autoSpinEnabled, IEventAggregator eventAggregator ) : base (autoSpinEnabled, eventAggregator)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the base class's _isInFreeSpin flag directly; the footer's behaviour follows from
        /// whatever that flag controls in the base class.
        /// </summary>
        public void SetCollapsingWinAmount ( bool value )
        {
            _isInFreeSpin = value;
        }

        #endregion
    }
}

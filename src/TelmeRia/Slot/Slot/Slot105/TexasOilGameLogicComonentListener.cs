/*
 * Adds a minimum-feature balance check in front of the auto-spin listener's own check.
 */
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon.Slot57;

namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilGameLogicComonentListener : AutoSpinGameLogicComponentListener
    {
        public TexasOilGameLogicComonentListener(
            FooterComponent footerComponent
            ) : base(footerComponent)
        {
        }

        protected override bool IsBalanceEnough(bool isMaxBet = false)
        {
            // Example: MinFeature 5 and 20 lines need 100 coins. With fewer coins, out-of-coins is
            // raised and the base check is never reached.
            if (_gameSession.CurrentCoins < _gameFeatureManager.MinFeature * _gameFeatureManager.LinesCount)
            {
                RaiseOutOfCoins();
                return false;
            }

            return base.IsBalanceEnough(isMaxBet);
        }
    }
}

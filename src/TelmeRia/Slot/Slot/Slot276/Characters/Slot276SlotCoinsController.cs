/*
 * Forwards win and balance amounts from the slot to the footer and the game session, converting
 * each double to long first.
 */
using TelmeRia.Slot.Footer;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot276.Characters
{
    public class Slot276SlotCoinsController
    {
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IGameSession _gameSession;

        public Slot276SlotCoinsController(
            ISpinStopFooter spinStopFooter,
            IGameSession gameSession)
        {
            _spinStopFooter = spinStopFooter;
            _gameSession = gameSession;
        }


        public void UpdateTotalWin(double totalWin)
        {
            // The cast truncates toward zero, so a total win of 12.9 is shown as 12.
            _spinStopFooter.SetWin((long) totalWin, 0);
        }

        public void UpdateBalance(double coins)
        {
            // The same truncation applies here: 7.99 coins adds 7 to the session.
            _gameSession.AddToCoinsFromSlot((long) coins);
        }
    }
}

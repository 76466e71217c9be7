/*
 * Extends the Slot248 train sound contract with start and stop calls for jackpot panel, prize
 * selector and fly-to-wheel sounds.
 */
using TelmeRia.Slot.Slot.Slot248.Train;

namespace TelmeRia.Slot.Slot.Slot271.Wheel
{
    public interface IWheelSound : ITrainSound
    {
        void JackpotPanel();
        void JackpotPanelStop();

        void PrizeSelector();
        void PrizeSelectorStop();
        
        void FlightToWheel();
        void FlightToWheelStop();
    }
}

/*
 * Declares updating the Slot287 jackpot from a spin response.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot287.Jackpot;

public interface ISlot287JackpotUpdater
{
    void UpdateJackpot(SpinResponse response);
}

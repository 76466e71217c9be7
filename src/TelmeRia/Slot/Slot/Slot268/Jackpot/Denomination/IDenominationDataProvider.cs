/*
 * Gives the denomination bet id and its long bet value.
 */
namespace TelmeRia.Slot.Slot.Slot268.Jackpot.Denomination
{
    public interface IDenominationDataProvider
    {
        int GetDenominationBetId();
        
        long GetDenominationBetValue();
    }
}

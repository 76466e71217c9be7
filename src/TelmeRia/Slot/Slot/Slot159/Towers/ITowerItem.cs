/*
 * A tower that takes bet changes and spin data and reports a prize depending on jackpot activity.
 */
namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public interface ITowerItem
    {
        void ChangeBet(long bet);
        void Reset();
        void ProcessSpinData(Slot159TowerSpinData data);
        double GetPrize(bool isJackpotActive);
    }
}

/*
 * Immutable record of one jackpot win, holding its type, label, value and amount, all set at
 * construction.
 */
namespace ZALVETIA.Common.Model.Jackpot
{
    public class JackpotWinInfo
    {
        public JackpotWinType WinType { get; }
        public string WinLable { get; }
        public double WinValue { get; }
        public double WinAmount { get; }

        public JackpotWinInfo(
            JackpotWinType winType,
            string winLable,
            double winValue,
            double winAmount)
        {
            WinType = winType;
            WinLable = winLable;
            WinAmount = winAmount;
            WinValue = winValue;
        }
    }
}

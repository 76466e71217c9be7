/*
 * Holds the final outcome of the battle bonus: win type, amount and kills. The processor returns
 * it, and Empty is the shared zero result it returns when cancelled before the last round.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  public class Slot272BonusResult
  {
    public ExtraWinType WinType { get; }
    public double WinAmount { get; }
    public int KilledMonstersCount { get; }

    public Slot272BonusResult(ExtraWinType winType, double winAmount, int killedMonstersCount)
    {
      WinType = winType;
      WinAmount = winAmount;
      KilledMonstersCount = killedMonstersCount;
    }

    public static readonly Slot272BonusResult Empty = new Slot272BonusResult(ExtraWinType.None, 0, 0);
  }
}

/*
 * An immutable pair of a progressive jackpot id and its win amount. The data provider returns (0,
 * 0) when no jackpot was won.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot;

public class Slot275JackpotData
{
    public int JackpotId { get; }
    
    public long WinAmount { get; }

    public Slot275JackpotData(int jackpotId, long winAmount)
    {
        JackpotId = jackpotId;
        WinAmount = winAmount;
    }
}

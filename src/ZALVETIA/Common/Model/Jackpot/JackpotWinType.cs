/*
 * Jackpot win kinds whose underlying values equal the number in each name, such as x15 = 15; JP is
 * 0, and the values skip numbers such as 4, 6 and 8.
 */
namespace ZALVETIA.Common.Model.Jackpot
{
    public enum JackpotWinType
    {
        JP = 0,
        x01 = 1,
        x02 = 2,
        x03 = 3,
        x05 = 5,
        x07 = 7,
        x10 = 10,
        x12 = 12,
        x15 = 15,
        x25 = 25
    }
}

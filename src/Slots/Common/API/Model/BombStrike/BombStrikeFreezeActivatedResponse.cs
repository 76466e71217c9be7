/*
 * The result of activating a freeze: its duration and the number of freezes.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class BombStrikeFreezeActivatedResponse
    {
        public long Duration { get; set; }
        public int Freezes { get; set; }
    }
}

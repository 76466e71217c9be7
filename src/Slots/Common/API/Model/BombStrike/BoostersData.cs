/*
 * Booster counts for freezes and mega bombs, plus a freeze duration.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class BoostersData
    {
        public long FreezeDuration { get; set; }
        public int Freezes { get; set; }
        public int MegaBombs { get; set; }
    }
}

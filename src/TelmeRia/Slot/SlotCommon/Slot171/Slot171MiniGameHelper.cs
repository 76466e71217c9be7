using Slots.Common.Utils;
using TelmeRia.Minigame;

namespace TelmeRia.Slot.SlotCommon.Slot171
{
    /// <summary>
    /// Slot 171's wheel arithmetic and prize labels, as MiniGame166's and MiniGame185's wheels count them.
    /// </summary>
    public class Slot171MiniGameHelper
    {
        /// <summary>
        /// The wheel controller counts sectors the other way round: with 12 sectors, sector 3 is its 9.
        /// </summary>
        public int GetSectorForController(int sector, int sectorsCount)
        {
            return (sectorsCount - sector) % sectorsCount;
        }

        /// <summary>
        /// The wheel's resting angle in degrees after it stops on the sector.
        /// </summary>
        public float GetOffsetForWheelSector(WheelInfo wheel, int sector)
        {
            return -(wheel.SectorsCount - sector) / (float) wheel.SectorsCount * 360 % 360;
        }

        public string GetPrizeString(long value)
        {
            return value.ToShortenedString();
        }
    }
}

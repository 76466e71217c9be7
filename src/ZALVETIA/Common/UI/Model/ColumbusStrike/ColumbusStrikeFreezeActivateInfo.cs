/*
 * Converts a freeze-activation response into an absolute UTC end time and the freezes left; a
 * non-positive duration yields the current time.
 */
using System;
using Slots.Common.API.Model.BombStrike;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class ColumbusStrikeFreezeActivateInfo
    {
        public DateTime Duration { get; }
        public int LeftFreezeAmount { get; }

        public ColumbusStrikeFreezeActivateInfo(BombStrikeFreezeActivatedResponse response)
        {
            Duration = response.Duration > 0 ? DateTime.UtcNow + TimeSpan.FromMilliseconds(response.Duration) : DateTime.UtcNow;
            LeftFreezeAmount = response.Freezes;
        }
    }
}

using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot142
{
    /// <summary>
    /// Machine 142's fixed values; it runs on Slot125's config and jackpot panel.
    /// </summary>
    public static class Slot142Helper
    {
        /// <summary>
        /// The progressive states the jackpot panel shows, as Slot125Helpers' (no part gives 142's own).
        /// </summary>
        public static readonly IList<int> JackpotProgressiveIds = new int[] { 0, 1, 2, 3, 4 };
    }
}

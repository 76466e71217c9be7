using System.Collections.Generic;

namespace TelmeRia.Slot.SlotCommon.Slot237
{
    /// <summary>
    /// Settings of the progressive chests. The id lists line up by chest index: chest i follows progressive
    /// ChestProgressiveIds[i], fills from wild ChestWildIds[i] and turns it into ChestWildSubstituteIds[i].
    /// Delays are in milliseconds.
    /// </summary>
    public interface ISlot237ChestConfig
    {
        IList<int> ChestProgressiveIds { get; set; }
        IList<int> ChestWildIds { get; set; }
        string SoundHolderName { get; set; }
        string IconAnimationName { get; set; }
        IList<int> ChestWildSubstituteIds { get; set; }
        int DelayBeforeFly { get; set; }
        int DelayBeforeSubstitute { get; set; }
    }
}

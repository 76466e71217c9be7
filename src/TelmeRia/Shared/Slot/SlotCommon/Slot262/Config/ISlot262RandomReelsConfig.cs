/*
 * Two icon id lists, one for regular play and one for respins.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot262.Config
{
    public interface ISlot262RandomReelsConfig
    {
        IList<int> RegularIconsIds { get; }
        IList<int> RespinIconsIds { get; }
    }
}

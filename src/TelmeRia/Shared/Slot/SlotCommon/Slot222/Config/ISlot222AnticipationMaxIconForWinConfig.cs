/*
 * Config exposing the AnticipationMaxIconForWin list of integers.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot222.Config
{
    public interface ISlot222AnticipationMaxIconForWinConfig
    {
        IList<int> AnticipationMaxIconForWin { get; }
    }
}

/*
 * Free spins ids for five characters, plus a lookup from free spins mode id to character UI id.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    public interface ISlot276FsCharactersConfig
    {
        int DraculaId { get; }
        int FrankId { get; }
        int WolfManId { get; }
        int CleoId { get; }
        int HunterId { get; }

        IDictionary<int, int> FreeSpinsModeIdToCharacterUiId { get; }
    }
}

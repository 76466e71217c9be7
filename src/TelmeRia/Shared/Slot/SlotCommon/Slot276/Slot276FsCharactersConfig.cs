using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// The character of each free spins mode: each character's id and, for a mode id, the
    /// character shown.
    /// </summary>
    public class Slot276FsCharactersConfig : ISlot276FsCharactersConfig
    {
        public int DraculaId { get; set; }

        public int FrankId { get; set; }

        public int WolfManId { get; set; }

        public int CleoId { get; set; }

        public int HunterId { get; set; }

        public IDictionary<int, int> FreeSpinsModeIdToCharacterUiId { get; set; } = new Dictionary<int, int>();
    }
}

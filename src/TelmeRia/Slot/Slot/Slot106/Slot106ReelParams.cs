/*
 * Holds this slot's symbol ids and its mutable per-game state: the current character and whether
 * the two-wild free spin mode is active.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot106
{
    internal class Slot106ReelParams
    {
        public const int Robin = 3;
        public const int Marian = 4;
        public const int Sheriff = 5;
        public const int Tuck = 6;
        public const int WildId = 2;
        public const int BonusId = 1;

        public bool With2WildReels = false;

        public readonly List<int> Characters = new List<int>() {Robin, Marian, Sheriff, Tuck};

        /// <summary>
        /// The values reuse the character constants 3, 4 and 5; other code reads them as per-reel
        /// counts for the first three reels.
        /// </summary>
        public readonly List<int> RespinnedReels = new List<int>()
        {
            Robin,
            Marian,
            Sheriff
        };
        public int Character = Robin;

        public const int CharacterOnReels = 14;
        public const int RhombusEmptyIcons = 16;
        public const int With2WildModeId = 4;
    }
}

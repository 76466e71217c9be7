/*
 * Fixed ids for Slot235: character ids 0 to 4, the icon ids of the symbols, and lists derived from
 * those constants when the type is initialized. Character ids and icon ids are separate sets of
 * numbers, and HunterIcons turns one into the other.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot235
{
    internal class Slot235Constants
    {
        public const int WarriorId = 0;
        public const int ElfId = 1;
        public const int MageId = 2;
        public const int DwarfId = 3;
        public const int MonsterId = 4;

        public const int LowIconId = 8;
        public const int WildIconId = 2;

        public const int ElfIconId = 13;
        public const int MageIconId = 14;
        public const int DwarfIconId = 15;
        public const int WarriorIconId = 12;

        public const int WantedIconId = 16;
        public const int SpecialIconId = 17;

        public const int ElvenWildIconId = 27;

        /// <summary>
        /// Range(18, 9) gives the nine ids 18 to 26, so ElvenWildIconId 27 lies just past the
        /// range.
        /// </summary>
        public static readonly IList<int> MonsterIconIds = Enumerable.Range(18, 9).ToList();

        /// <summary>
        /// Maps the four hunter character ids to their icon ids; MonsterId has no entry.
        /// </summary>
        public static readonly IDictionary<int, int> HunterIcons =
            new Dictionary<int, int>
                {{WarriorId, WarriorIconId}, {ElfId, ElfIconId}, {MageId, MageIconId}, {DwarfId, DwarfIconId}};

        /// <summary>
        /// Static initializers run in textual order, so this field must stay below HunterIcons and
        /// MonsterIconIds. Union of icons 12 to 15 with 18 to 26 gives 13 distinct ids.
        /// </summary>
        public static readonly List<int> LandingIconsIds = HunterIcons.Values.Union(MonsterIconIds).ToList();
    }
}

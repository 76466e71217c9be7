/*
 * Supplies the fixed scene node ids and state names that the minigame controller looks up.
 * ItemPattern is formatted with a field position, so position 4 gives item_4.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    internal class Slot197MiniGameNameConvention : IAutoPlayMiniGameNameConvention
    {
        public string GameObjectId => "mystery_mini_game";
        public string FieldObjectId => "field";
        public string ItemPattern => "item_{0}";

        public string TitleObjectId => "win_title";
        public string JackpotTitleStateId => "jackpot";

        public string FreeSpinsStateId => "freespins";
        public string CoinsStateId => "coins";

        public string MinorStateId => "minor";
        public string MajorStateId => "major";
        public string GrandStateId => "grand";

        /// <summary>
        /// A new list is built on every read, so changes made to a returned list are not kept.
        /// </summary>
        public IList<string> TextFieldIds => new List<string> { "coins_value", "freespins_count" };

        public string StaticSuffixId => "_static";
        public string LastSuffixId => "_last";
        public string WinSuffixId => "_win";
    }
}

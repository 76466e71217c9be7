using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Slot178's icon data. The files give the scatter 1, the wilds 2 and 33 (2's duplicate), the random wilds
    /// 34-43 (the duplicates of 3-12), the empty respin icon 28, the duplicate interval 31 and five jackpots; the
    /// ids below are this build's, laid out as Slot137's (regular icons, then the cash pots, then the jackpots, then
    /// the empty icon).
    /// </summary>
    internal static class Slot178Constants
    {
        /// <summary>
        /// Offset of an icon's animated duplicate (the module's 31).
        /// </summary>
        private const int DuplicateIconIndexInterval = 31;

        /// <summary>
        /// The high regular icons (this build's value: 3-7).
        /// </summary>
        public static readonly IList<int> FirstReelIconIds = Enumerable.Range(3, 5).ToList();

        /// <summary>
        /// The low regular icons (this build's value: 8-12).
        /// </summary>
        public static readonly IList<int> LowIconIds = Enumerable.Range(8, 5).ToList();

        /// <summary>
        /// The five jackpot pots, mini to grand (this build's value: 23-27).
        /// </summary>
        public static readonly IList<int> JackpotIconIds = Enumerable.Range(23, 5).ToList();

        /// <summary>
        /// The cash pots: ten plain pots and the jackpot pots (this build's value: 13-27).
        /// </summary>
        public static readonly IList<int> MightyCashIds = Enumerable.Range(13, 10).Concat(JackpotIconIds).ToList();

        /// <summary>
        /// The animated duplicates of the cash pots.
        /// </summary>
        public static readonly IList<int> MightyAnimCashIds = MightyCashIds.Select(id => id + DuplicateIconIndexInterval).ToList();

        /// <summary>
        /// Icons with a landing animation: the cash pots and the scatter, as Slot170's cash and scatter.
        /// </summary>
        public static readonly IList<int> LandingIds = MightyCashIds.Concat(new[] { 1 }).ToList();

        /// <summary>
        /// The jackpot panel's items, jackpot_0 to jackpot_4, as Slot170's range.
        /// </summary>
        public static readonly IEnumerable<int> JackpotRange = Enumerable.Range(0, 5);

        /// <summary>
        /// The sound of each jackpot pot, from Slot178SoundType's five jackpots.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, Slot178SoundType> JackpotIconSoundTypes = new Dictionary<int, Slot178SoundType>
        {
            { 23, Slot178SoundType.RespinJpMini },
            { 24, Slot178SoundType.RespinJpMinor },
            { 25, Slot178SoundType.RespinJpMajor },
            { 26, Slot178SoundType.RespinJpSuper },
            { 27, Slot178SoundType.RespinJpGrand },
        };

        /// <summary>
        /// The icon state that shows each jackpot pot's jackpot (this build's names, after the sounds).
        /// </summary>
        public static readonly IReadOnlyDictionary<int, string> JackpotIconStates = new Dictionary<int, string>
        {
            { 23, "mini" },
            { 24, "minor" },
            { 25, "major" },
            { 26, "super" },
            { 27, "grand" },
        };

        /// <summary>
        /// The scatter mini-games that offer the feature choice (this build's value: one game, 1).
        /// </summary>
        public static readonly IList<int> SelectScatterMiniGameIds = new List<int> { 1 };
    }
}

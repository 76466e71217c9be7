using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared.Slot.SlotCommon.Slot218;
using TelmeRia.Slot.Slot.Slot218.DataProvider;

namespace TelmeRia.Slot.Slot.Slot218
{
    /// <summary>
    /// Slot218's icon data. The files give the scatter 1, the regular icons 1-12, the tall wilds 13 and 40, the white
    /// egg 14, the coloured eggs 34-38 (Slot218TetrisAnimator's colour indexes), the empty respin icon 39 and the
    /// respin engines 1-3; the golden eggs, low icons and the eggs' jackpots are this build's.
    /// </summary>
    internal static class Slot218Constants
    {
        /// <summary>
        /// The tall wilds of the main engine's super symbols.
        /// </summary>
        public const int MultipliedJewel = 13;
        public const int AltMultipliedJewel = 40;

        /// <summary>
        /// The single-row respin engines (Slot218SlotParams' engines 1-3).
        /// </summary>
        public static readonly List<int> RespinsEngines = new List<int> { 1, 2, 3 };

        /// <summary>
        /// The low regular icons (this build's value: 8-12).
        /// </summary>
        public static readonly List<int> LowIconIds = Enumerable.Range(8, 5).ToList();

        /// <summary>
        /// The golden eggs: every id between the white egg and the coloured eggs (this build's value: 15-33).
        /// </summary>
        public static readonly List<int> GoldenEggIds = Enumerable.Range(15, 19).ToList();

        public static readonly List<int> ColoredEggIds = Enumerable.Range(34, 5).ToList();

        /// <summary>
        /// The white egg, the golden eggs and the coloured eggs.
        /// </summary>
        public static readonly List<int> AllEggsIconIds = new[] { 14 }.Concat(GoldenEggIds).Concat(ColoredEggIds).ToList();

        /// <summary>
        /// Each coloured egg's colour: Slot218TetrisAnimator's colour index of the egg, in ColoredEggsEnum's order.
        /// </summary>
        public static readonly IReadOnlyDictionary<int, ColoredEggsEnum> ColoredIconToProgress = new Dictionary<int, ColoredEggsEnum>
        {
            { 38, ColoredEggsEnum.Blue },
            { 34, ColoredEggsEnum.Green },
            { 35, ColoredEggsEnum.Pink },
            { 36, ColoredEggsEnum.Red },
            { 37, ColoredEggsEnum.Purple },
        };

        /// <summary>
        /// The four highest golden eggs are the jackpots, mini to mega (this build's value: 30-33).
        /// </summary>
        public static readonly IReadOnlyDictionary<int, JackpotTypes> GoldenIconToJackpot = new Dictionary<int, JackpotTypes>
        {
            { 30, JackpotTypes.Mini },
            { 31, JackpotTypes.Minor },
            { 32, JackpotTypes.Major },
            { 33, JackpotTypes.Mega },
        };

        /// <summary>
        /// The jackpot egg whose jackpot a full colour pays (pink pays free spins): the colours in the order of their
        /// progressive ids 5-8, mini to mega (this build's value).
        /// </summary>
        public static readonly IReadOnlyDictionary<int, int> ColoredIconIdToGoldenPayingIconId = new Dictionary<int, int>
        {
            { 34, 30 },
            { 38, 31 },
            { 37, 32 },
            { 36, 33 },
        };
    }
}

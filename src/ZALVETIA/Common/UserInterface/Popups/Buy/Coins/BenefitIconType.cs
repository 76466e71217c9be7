/*
 * Lists the benefit icon kinds and, through the MultiLevelSortingOrder attribute from
 * Slots.Common.Utils, attaches an integer index array to the first 34 members. Those arrays carry
 * the ordering data. The enum's own integer values come only from declaration order.
 */
using Slots.Common.Utils;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins
{
    /// <summary>
    /// Members get implicit values from 0 in declaration order, so ExtraWheels is 0 and Coins is
    /// 34. Inserting a member higher up shifts every later value, which matters wherever these are
    /// stored or sent as numbers.
    /// </summary>
    public enum BenefitIconType
    {
        /// <summary>
        /// A one-entry array is a top-level index. ExtraWater {4, 10} and ExtraMails {4, 20} share
        /// its first entry 4 and differ only in the second.
        /// </summary>
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 4 })] ExtraWheels,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 4, 10 })] ExtraWater,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 4, 20 })] ExtraMails,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 9 })] CraftingBox,
        /// <summary>
        /// Chests {10} heads a group whose four members add second entries 10 to 40. Chest, despite
        /// the similar name, sits at {10, 30}.
        /// </summary>
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 10 })] Chests,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 10, 10 })] GoldenJokerChest,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 10, 20 })] JokerChest,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 10, 30 })] Chest,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 10, 40 })] PalaceScapesBox,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 11 })] PromotionWheel,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 12 })] CraftingJokerBox,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 13 })] GamePassQuest,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 14 })] GamePassPet,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 15 })] PetWashMe,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 16 })] TreatPoints,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 17 })] ExtraPicks,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 18 })] GoldenWheel,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 19 })] StampCard,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 25 })] SkipMissionCard,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 30 })] Vault,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 40 })] Mgap,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 45 })] LuckyScratch,
        /// <summary>
        /// Bundles {50} shares its first entry with four members carrying 5, 10, 20 and 30, so
        /// ExternalBonusGame's 5 is the smallest second entry in this group.
        /// </summary>
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 50 })] Bundles,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 50, 5 })] ExternalBonusGame,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 50, 10 })] DoubleCoinsGift,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 50, 20 })] XpMultiplier,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 50, 30 })] MegaBonus,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 55 })] ExpressSuperBonus,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 56 })] PetAccessory,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 60 })] StatusPoints,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 70 })] HyperPower,
        /// <summary>
        /// Default, DefaultChest and DefaultBox use 1000, 2000 and 3000, far above the other first
        /// entries, which end at 70.
        /// </summary>
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 1000 })] Default,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 2000 })] DefaultChest,
        [MultiLevelSortingOrder.MultiLevelIndexes(new[] { 3000 })] DefaultBox,
        /// <summary>
        /// From Coins to the end no member carries the attribute; how such members are ordered
        /// depends on MultiLevelSortingOrder, not on this enum.
        /// </summary>
        Coins,
        BoostMode,
        ExtraKeys,
        SwapPass,
        ExtraFeatures,
        BigExtraFeatures,
        PetProgressBoost,
        DigitDashBooster,
        CraftPoints,
        ExtraBombs,
        MegaBombs,
        MachineFeature,
        LP,
        ExpressBonus,
        MegaBonus2,
        TripleCoinsGift,
        DoubleBombs,
        ScratchCard,
        PalaceStars,
        PalaceGrayStars,
        SnapsBoosters,
    }
}

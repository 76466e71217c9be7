/*
 * Holds the string keys under which conditions are registered with, and looked up from, the
 * condition provider. Each value matches its constant's name, so a condition registered under a
 * literal string can be fetched through the constant. A condition must be registered under a key
 * before GetCondition asks for it. For example, the background sound worker fetches
 * IsFreeSpinsStartOrFreeSpinsOrEnd in its constructor, and the re-trigger registrar fetches
 * IsFreeSpinsNow.
 */
namespace TelmeRia.Slot.Slot.Slot276.Conditions
{
    public class Slot276ConditionsConstants
    {
        public const string IsRegularSpinMode = "IsRegularSpinMode";
        public const string IsProgressiveEnabled = "IsProgressiveEnabled";
        public const string IsAlreadyPlayedBet = "IsAlreadyPlayedBet";
        public const string IsNoDraculaItemsOnReels = "IsNoDraculaItemsOnReels";
        public const string IsLastDracula = "IsLastDracula";
        public const string IsFirstSpinFrank = "IsFirstSpinFrank";
        public const string IsBeginFirstSpinFrank = "IsBeginFirstSpinFrank";
        public const string IsLastFrank = "IsLastFrank";
        public const string IsWolfManWin = "IsWolfManWin";
        public const string IsLastWolfMan = "IsLastWolfMan";
        public const string IsLastCleo = "IsLastCleo";
        public const string IsHunterFreeSpins = "IsHunterFreeSpins";
        public const string IsHunterWin = "IsHunterWin";
        public const string IsFirstHunterOrFreeSpins = "IsFirstHunterOrFreeSpins";
        public const string IsLastHunter = "IsLastHunter";
        public const string BadgeCondition = "BadgeCondition";
        public const string IsFeatureSpin = "IsFeatureSpin";
        public const string IsTriggerFeatureSpin = "IsTriggerFeatureSpin";
        public const string IsFirstSpinMultipleFeature = "IsFirstSpinMultipleFeature";
        public const string IsFreeSpinsStart = "IsFreeSpinsStart";
        /// <summary>
        /// The re-trigger registrar fetches this key while registering, so this condition must
        /// already be present in the provider at that point.
        /// </summary>
        public const string IsFreeSpinsNow = "IsFreeSpinsNow";
        public const string IsAnyFreeSpinsNext = "IsAnyFreeSpinsNext";
        public const string IsEndFreeSpins = "IsEndFreeSpins";
        /// <summary>
        /// The background sound worker fetches this key in its constructor and plays the character
        /// sound only when the condition is not satisfied.
        /// </summary>
        public const string IsFreeSpinsStartOrFreeSpinsOrEnd = "IsFreeSpinsStartOrFreeSpinsOrEnd";
        public const string IsFreeSpinsStartOrFreeSpins = "IsFreeSpinsStartOrFreeSpins";
        public const string IsFeatureSpinOrFreeSpinStart = "IsFeatureSpinOrFreeSpinStart";
        public const string IsAnyMultipleFeatureSpin = "IsAnyMultipleFeatureSpin";
        public const string IsMultipleFeatureEnd = "IsMultipleFeatureEnd";
        public const string IsRegularSpinModerOrFsStartOrFirstSpinMultipleFeature = "IsRegularSpinModerOrFsStartOrFirstSpinMultipleFeature";


    }
}

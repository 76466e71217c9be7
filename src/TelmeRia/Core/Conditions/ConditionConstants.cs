/*
 * String keys for conditions, of the key type IConditionProvider takes. They cover spin modes,
 * free spins, respins, bonus, scatter and jackpots, plus start, progress, sound, popup and
 * win-line hooks.
 */
namespace TelmeRia.Core.Conditions
{
    /// <summary>
    /// Each value equals its member name, so nameof on a member yields the same key; as const
    /// values they are compiled into callers.
    /// </summary>
    public static class ConditionConstants
    {
        public const string JackpotWin = "JackpotWin";
        public const string JackpotUpdate = "JackpotUpdate";
        public const string IsRegularSpins = "IsRegularSpins";
        public const string IsFreeSpinsStart = "IsFreeSpinsStart";
        public const string IsFreeSpins = "IsFreeSpins";
        public const string IsFreeSpinsReTrigger = "IsFreeSpinsReTrigger";
        public const string IsExtraWin = "IsExtraWin";
        public const string IsFreeSpinsEnd = "IsFreeSpinsEnd";
        public const string IsAnyJackpot = "IsAnyJackpot";
        public const string IsReSpins = "IsReSpins";
        public const string IsReSpinsStart = "IsReSpinsStart";
        public const string IsReSpinsEnd = "IsReSpinsEnd";
        public const string IsBonus = "IsBonus";
        public const string IsBonusRecovery = "IsBonusRecovery";
        public const string IsScatter = "IsScatter";
        public const string OnStartCondition = "OnStartCondition";
        public const string ProgressUpdate = "ProgressUpdate";
        public const string RandomSoundPlay = "RandomSoundPlay";
        public const string ShowStartPopup = "ShowStartPopup";
        public const string WinLinesAction = "WinLinesAction";
    }
}

/*
 * Action and collectible type names kept as string constants; because they are const, their values
 * are compiled into each assembly that uses them.
 */
namespace TelmeRia.Slot.Components.ProgressPanel
{
    public class ProgressConstants
    {
        public const string CollectAvgBetMultiplierPrize = "COLLECT_AVG_BET_MULTIPLIER_PRIZE";
        public const string StartMiniGame = "START_MINI_GAME";
        public const string StartBonusGame = "START_BONUS_GAME";
        public const string RandomCollectibleType = "RANDOM_COLLECTIBLE";
        public const string ChangeGameStage = "CHANGE_GAME_STAGE";
    }
}

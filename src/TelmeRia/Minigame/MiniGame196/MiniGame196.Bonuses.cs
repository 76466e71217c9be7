namespace TelmeRia.Minigame.MiniGame196
{
    /// <summary>
    /// The two stages of the bonus: the chain of wheels (whose bonus stop starts the pick board)
    /// and the pick board; both share the bet, the config, the engine and the restore messages, and
    /// end the bonus through OnBonusEnded.
    /// </summary>
    public partial class MiniGame196
    {
        private MiniGameWheel CreateFirstBonus()
        {
            return new MiniGameWheel(Bet, CustomConfig, MiniGameEngine, RestoreMessages, ResourceManager,
                () => BonusGameState, GetSelectionArgs, OnUserSelection, OnBonusEnded, OnStartSecondBonus,
                FirstBonusCoinsFinishPopupIndex, FirstBonusJackpotFinishPopupIndex);
        }

        private MiniGameBonus CreateSecondBonus()
        {
            return new MiniGameBonus(Bet, CustomConfig, MiniGameEngine, RestoreMessages, ResourceManager,
                () => BonusGameState, GetSelectionArgs, OnUserSelection, OnBonusEnded, SecondBonusItemsCount,
                _notSelectedItems, SecondBonusRoundIndex, SecondBonusFinishPopupIndex);
        }
    }
}

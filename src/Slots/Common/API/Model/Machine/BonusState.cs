namespace Slots.Common.API.Model.Machine
{
    public enum BonusState
    {
        Active,
        Base,
        BonusFinished,
        BonusWin,
        Closed,
        Collect,
        Complete,
        Completed,
        Continue,
        Done,
        End,
        Failed,
        Finish,
        FinishBonus,
        Game,
        InProgress,
        NonAwaited,
        Open,
        OutOfGame,
        Restore,
        Restored,
        RuleFinished,
        Start,
        Started,
        Stopped,
        Win,
        WithoutRound,

        /// <summary>
        /// The minigames' names for the state of a bonus's last step, which GetBonusState reads as Closed (the server
        /// tells only an open or a closed bonus): MiniGame100's Finished and SavedData, MiniGame124's LastLevel.
        /// </summary>
        Finished = Closed,
        LastLevel = Closed,
        SavedData = Closed,
    }
}

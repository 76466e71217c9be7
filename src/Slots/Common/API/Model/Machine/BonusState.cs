namespace Slots.Common.API.Model.Machine
{
    public enum BonusState
    {
        Active,
        Base,
        BonusWin,
        Closed,
        Collect,
        Complete,
        Continue,
        Done,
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
        Win,
        WithoutRound,

        /// <summary>
        /// The minigames' names for the state of a bonus's last step, which GetBonusState reads as Closed (the server
        /// tells only an open or a closed bonus): MiniGame30's BonusFinished, MiniGame32's Completed, MiniGame14's Stopped,
        /// MiniGame100's Finished and SavedData, MiniGame124's LastLevel, MiniGame51's End.
        /// </summary>
        BonusFinished = Closed,
        Completed = Closed,
        Stopped = Closed,
        Finished = Closed,
        LastLevel = Closed,
        SavedData = Closed,
        End = Closed,
    }
}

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
        End,
        Failed,
        Finish,
        FinishBonus,
        Finished,
        Game,
        InProgress,
        LastLevel,
        NonAwaited,
        Open,
        OutOfGame,
        Restore,
        Restored,
        RuleFinished,
        SavedData,
        Start,
        Started,
        Win,
        WithoutRound,

        /// <summary>The closed bonus (GetBonusState's Closed), as MiniGame30, 32 and 14 name it.</summary>
        BonusFinished = Closed,
        Completed = Closed,
        Stopped = Closed,
    }
}

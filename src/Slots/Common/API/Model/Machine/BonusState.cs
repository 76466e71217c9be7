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
        Completed,
        Continue,
        Done,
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
        Stopped,
        Win,
        WithoutRound,

        // The server tells a bonus only open or closed (GetBonusState); a minigame that waits for its end by these
        // names waits for its close.
        BonusFinished = Closed,
        End = Closed,
    }
}

namespace Slots.Common.BlockingAction
{
    /// <summary>
    /// What a blocking action is for; a unique action is not queued twice for one type.
    /// </summary>
    public enum BlockingActionCommandType
    {
        Default,
        Action,
        AwaitFinish,
        BigWin,
        BlockMagnittoUiControls,
        ChangeBet,
        ChangeBetPopup,
        CloseByLongKeyPress,
        FreeSpinsEndPopup,
        FreeSpinsEndPopup_Show,
        FreeSpinsStartPopup,
        FreeSpinsStartPopup_Show,
        GeneralHeight,
        IgnoreUser,
        IndicatorTooltip,
        JackpotPopup,
        JumpContinue,
        Laugh,
        LeaderBoardHistory,
        MegaWin,
        Minigame,
        NonAbandonedAction,
        PopupActivated,
        PopupIsClosed,
        RespinCommand,
        ShowJackpotLine,
        ShowMask,
        ShowQueueCircle,
        SlotPopupFreeSpins,
        SlotStanding,
        SuperWin,
        WaitForBackState
    }
}

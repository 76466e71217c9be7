namespace TelmeRia.BellGame.UI
{
    /// <summary>
    /// What a sector of slot 171's jackpot wheels holds, as the server's prize codes for the sectors
    /// (BonusLevelResponse.values): MiniGame171 labels the mini and major jackpot sectors with their prize and
    /// moves to the next wheel from a minor jackpot sector. The codes are this build's (no file gives them).
    /// </summary>
    public enum SectorResultType
    {
        MiniJackpot = 0,
        MinorJackpot = 1,
        MajorJackpot = 2
    }
}

namespace TelmeRia.Minigame.Minigame.MiniGame184
{
    /// <summary>
    /// What a scroll of MiniGame184 reveals, sent to its scene as the "winType" number.
    /// </summary>
    public enum MysticScrollsWinType
    {
        FreeSpins,
        CoinsWin,
        JackpotWin
    }
}

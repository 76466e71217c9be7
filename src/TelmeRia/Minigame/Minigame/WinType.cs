namespace TelmeRia.Minigame.Minigame
{
    /// <summary>
    /// MiniGame213's item win codes, sent to its scene as "winType": coins and an extra pick, coins, the
    /// jackpot; in the order of the sibling pick rounds' codes (MiniGame190: 0 coins and pick again, 1 coins,
    /// 2 jackpot; MiniGame184's MysticScrollsWinType).
    /// </summary>
    internal enum WinType
    {
        Bonus,
        NiceWin,
        Jack
    }
}

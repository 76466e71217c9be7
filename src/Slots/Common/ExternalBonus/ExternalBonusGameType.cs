namespace Slots.Common.ExternalBonus
{
    /// <summary>
    /// The bonus games played outside the machine, as a machine's bonus feature names them.
    /// </summary>
    public enum ExternalBonusGameType
    {
        JackPot,
        Free,
        Super,
        TonkyBonus,
        NightClubBonus
    }
}

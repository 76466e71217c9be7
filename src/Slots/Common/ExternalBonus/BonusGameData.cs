namespace Slots.Common.ExternalBonus
{
    /// <summary>
    /// The data of one external bonus game, as its data provider hands it on; no member of it is read on the
    /// client side.
    /// </summary>
    public class BonusGameData
    {
    }
}

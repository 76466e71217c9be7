namespace Slots.Common.CoinsFormating
{
    /// <summary>
    /// Gives a challenge indicator the way it writes coin amounts.
    /// </summary>
    public interface IChallengesCoinsFormatStrategyFactory
    {
    }
}

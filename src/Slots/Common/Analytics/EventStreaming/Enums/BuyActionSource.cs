namespace Slots.Common.Analytics.EventStreaming.Enums
{
    /// <summary>
    /// Where the player started a purchase, as the analytics buy-action event names it.
    /// </summary>
    public enum BuyActionSource
    {
        /// <summary>Filling a missed day in the time travel bonus history.</summary>
        TimeTravelHistoryFill
    }
}

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI
{
    /// <summary>
    /// The skip-mission cards the player holds.
    /// </summary>
    public class SkipCardsInfo
    {
        public int CardCount { get; set; }
    }
}

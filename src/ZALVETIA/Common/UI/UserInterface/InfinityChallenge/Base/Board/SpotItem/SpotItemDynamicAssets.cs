namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Board.SpotItem
{
    /// <summary>
    /// The remote assets a board spot item takes; only the spot item's signature names it.
    /// </summary>
    public class SpotItemDynamicAssets
    {
    }
}

/*
 * Fixed values for the star store: an item cap of 6 and two display strings.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarStore
{
    public static class StarStoreConstants
    {
        public const int MaxStarStoreItemsCount = 6;


        public const string FreeButtonText = "FREE";
        public const string StarSymbol = "$";
    }
}

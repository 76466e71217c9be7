/*
 * Chest popup variants with fixed int values 0 to 8. The explicit numbers keep each value the same
 * even if the members are reordered.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    public enum ChestType
    {
        CheckCollection = 0,
        ConvertForced = 1,
        ConvertAvailable = 2,
        ConvertDisable = 3,
        ConvertDisableWithTooltip = 4,
        StarsConvertion = 5,
        ScratchCardReward = 6,
        BingoBoardAvailable = 7,
        BingoBoardPrizeUpdate = 8
    }
}

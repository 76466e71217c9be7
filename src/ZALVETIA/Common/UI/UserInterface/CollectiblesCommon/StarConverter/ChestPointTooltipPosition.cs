/*
 * Vertical placement for a chest point tooltip: Up or Down.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public enum ChestPointTooltipPosition
    {
        Up, 
        Down
    }
}

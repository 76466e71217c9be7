/*
 * Four top-panel states; Hidden is 0, so it is the default value.
 */
namespace ZALVETIA.Common.Model.Collectibles.Enums
{
    public enum CollectiblesTopPanelState
    {
        Hidden,
        Enabled,
        Disabled,
        Timer
    }
}

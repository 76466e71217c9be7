/*
 * Collectibles benefit tooltip, shown at the top or bottom, that takes a long reward and reports
 * whether it is disposed.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Benefits
{
    public interface ICollectiblesBenefitTooltip
    {
        void ShowTooltipTop();
        void ShowTooltipBottom();
        void SetReward(long reward);
        bool IsDisposed { get; }
    }
}

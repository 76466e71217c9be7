/*
 * Control that can show an elite badge through SetEliteBadge.
 */
namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    public interface IEliteBadgeContainable
    {
        void SetEliteBadge();
    }
}

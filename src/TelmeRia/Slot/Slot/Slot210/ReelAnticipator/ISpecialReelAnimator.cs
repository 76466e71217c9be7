/*
 * Controls scene-wide reel effects: dimming and undimming, opening the left, right and three-hole
 * portals, and roses animations. Only the no-roses dim is awaitable.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot210.ReelAnticipator {
    public interface ISpecialReelAnimator {
        void DimWholeScene();
        Task DimWholeSceneNoRosesAsync();
        void UnDimWholeScene();
        void OpenLeftReel();
        void OpenRightReel();
        void Open3HolesPortal();
        void DropRosesAnim();
        void ClearRosesAnim();
        void HideReelDarkening();
    }
}

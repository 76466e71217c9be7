/*
 * Manages stuck icons: dimming, sticking wilds at a reel and line, the tall witch with an
 * awaitable hide, setting icons from original reels with a recovery flag, and clearing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot200 {
    public interface IStikyIconAnimator {
        void DimIcons();
        void UnDimIcons();
        void StickWild(int reelIndex, int line);
        void StickTallWitch();
        Task HideTallWitchAsync();
        void SetMainEngineIcons(List<List<int>> originalReels, bool isRecovery);
        void StickDimmedIcons(List<List<int>> currentResponseViewReels);
        void ClearStyckIcons();
    }
}

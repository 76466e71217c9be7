/*
 * Drives the hotspot visuals: landing, placing and resetting two spots, an awaitable highlight of
 * both, and land and win animations for an icon addressed by reel and line index.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot200 {
    public interface IHotspotAnimation {
        void LandFirstSpot();
        void LandSecondSpot();
        void ResetSpots();
        void PutLeftTop();
        void PutLeftBottom();
        void PutRightTop();
        void PutRightBottom();
        Task HighlightBothAsync();
        void MakeBothStatic();
        void HideBoth();
        void LandIcon(int reelIndex, int lineIndex);
        Task WinIcon(int reelIndex, int lineIndex);
    }
}

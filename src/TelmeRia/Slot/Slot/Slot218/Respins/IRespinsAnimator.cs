/*
 * Shows and hides the respins view with a count, sets the count awaitably, and toggles egg size,
 * egg visibility, the background and the respin start.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot218.Respins {
    interface IRespinsAnimator {
        void ShowRespins(int respinsCount);
        void HideRespins();
        Task SetRespinsCountAsync(int count);
        void ShowEgg();
        void HideEgg();
        void MakeSmallEggs();
        void MakeNormalEggs();
        void SwitchBackground();
        void PlayRespinStart();
    }
}

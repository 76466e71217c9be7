/*
 * Wheel animation controls: rotation, transition and general animations (some awaitable), change
 * animation, inner and outer shadows, a win display per mode, hiding and stopping.
 */
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public interface ISlot263WheelAnimationsController
    {
        void ShowRotateAnim();
        Task ShowTransitionAnimAsync();
        
        void HideAnim();

        void ShowChangeAnim();

        void ShowInnerShadow();
        void ShowOuterShadow();
        
        void HideShadows();

        void ShowWin(int mode);

        Task ShowAnimAsync();
        
        void StopAnimations();
    }
}

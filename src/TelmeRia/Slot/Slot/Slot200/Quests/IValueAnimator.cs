/*
 * Sets, redraws and animates a displayed double value, then frees its resources.
 */
namespace TelmeRia.Slot.Slot.Slot200.Quests {
    public interface IValueAnimator {
        void SetValue(double value);
        void ReDrawValue();
        void AnimateValue();
        void FreeResources();
    }
}

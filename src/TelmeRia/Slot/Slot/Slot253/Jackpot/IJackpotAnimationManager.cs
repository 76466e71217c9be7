/*
 * One parameterless call that refreshes jackpot animations.
 */
namespace TelmeRia.Slot.Slot.Slot253.Jackpot
{
    public interface IJackpotAnimationManager
    {
        void UpdateJackpotAnimations();
    }
}

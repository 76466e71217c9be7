/*
 * Turns icon indices and animation numbers into name strings; the stop state name needs no
 * argument.
 */
namespace TelmeRia.Core.AnimationActivators
{
    public interface IReelAnimationNameConvention
    {
        string GetIconName(int iconIndex);
        string GetStartStateName(int animationNum);
        string GetStopStateName();
    }
}

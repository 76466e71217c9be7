/*
 * Names fly as the state the activator posts when a bat flight starts.
 */
using TelmeRia.Slot.ReferenceAnticipators;

namespace TelmeRia.Minigame.MiniGame122
{
    internal class MiniGameReferenceAnimationNameConvention : AnimationNameConvention
    {
        public override string GetStartStateName()
        {
            return "fly";
        }
    }
}

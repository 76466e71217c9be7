namespace TelmeRia.Slot.ReferenceAnticipators
{
    /// <summary>
    /// One anticipator drawn on one reel at a given position.
    /// </summary>
    public class ReferenceAnticipator
    {
        public Monosyne.Components.GameComponent Anticipator;
        public Monosyne.Vector2D Position;
        public int Reel;
    }

    /// <summary>
    /// Names of the anticipator state-machine states. Override it to use different names.
    /// </summary>
    public class AnimationNameConvention
    {
        /// <summary>
        /// State posted when a symbol's anticipation begins.
        /// </summary>
        public virtual string GetStartStateName()
        {
            return "show";
        }

        /// <summary>
        /// State that will be triggered when no animations on the reel
        /// </summary>
        public virtual string GetStopStateName()
        {
            return "default";
        }
    }
}

using Monosyne.Components;
using Monosyne.Ext;

namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// Plays a machine's feature object, one scene over the reels: each animation is a state of the object's
    /// state machine, named by the convention from the animation number; the cycle animation loops after it.
    /// </summary>
    public class FeatureActivator : IReelAnimationActivator
    {
        public const int CycleAnimation = WildActivator.CycleAnimation;

        private const string CycleState = "cycle";

        private readonly GameComponent _feature;
        private readonly IReelAnimationNameConvention _nameConvention;

        public FeatureActivator(GameComponent feature, IReelAnimationNameConvention nameConvention)
        {
            _feature = feature;
            _nameConvention = nameConvention;
        }

        public ReelEngine Engine { get; set; }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            _feature.PostStateMachineEvent(GetStateName(animationNumber));
        }

        /// <summary>
        /// The feature has one animation at a time, so any stop returns it to its stop state.
        /// </summary>
        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            _feature.PostStateMachineEvent(_nameConvention.GetStopStateName());
        }

        /// <summary>
        /// The length of the animation's state in milliseconds, or 0 when the object has no such state.
        /// </summary>
        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            return _feature.FindStateDuration(GetStateName(animationNumber));
        }

        public void Deinitialize()
        {
            _feature.PostStateMachineEvent(_nameConvention.GetStopStateName());
        }

        private string GetStateName(int animationNumber)
        {
            return animationNumber == CycleAnimation ? CycleState : _nameConvention.GetStartStateName(animationNumber);
        }
    }
}

/*
 * Presents a list of reel animation activators as a single IReelAnimationActivator. The list is
 * kept as the caller's own instance, not copied, so members added or removed later take part in
 * later calls. A null list fails on the first forwarded call.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Core.AnimationActivators
{
    /// <summary>
    /// Runs several activators as one: each call goes to every wrapped activator in order, and an
    /// animation lasts as long as the longest of theirs.
    /// </summary>
    public class CompositeReelAnimationActivator : IReelAnimationActivator
    {
        /// <summary>
        /// Kept only so the getter can return the last value set; each member stores the engine
        /// reference itself.
        /// </summary>
        private ReelEngine _engine;

        public IList<IReelAnimationActivator> WrapedActivators { get; }

        public CompositeReelAnimationActivator(IList<IReelAnimationActivator> activators)
        {
            WrapedActivators = activators;
        }

        public ReelEngine Engine
        {
            get { return _engine; }
            // Members added to WrapedActivators after this setter runs get no engine until it is
            // set again.
            set
            {
                _engine = value;
                foreach (var activator in WrapedActivators)
                    activator.Engine = value;
            }
        }

        public void Start(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            foreach (var activator in WrapedActivators)
                activator.Start(reelNumber, iconPosition, iconIndex, animationNumber);
        }

        public void Stop(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            foreach (var activator in WrapedActivators)
                activator.Stop(reelNumber, iconPosition, iconIndex, animationNumber);
        }

        public float AnimationDuration(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            // Enumerable.Max throws on an empty sequence, so an empty list reports 0; otherwise
            // member durations of 0.8 and 1.5 give 1.5.
            return WrapedActivators.Count == 0
                ? 0f
                : WrapedActivators.Max(a => a.AnimationDuration(reelNumber, iconPosition, iconIndex, animationNumber));
        }

        public void Deinitialize()
        {
            foreach (var activator in WrapedActivators)
                activator.Deinitialize();
        }
    }
}

/*
 * Scatter animation component whose reel stop is the expandable-reel stop action. It forwards the
 * scaling, operation, animation and shake collaborators, plus the timing and layout numbers it was
 * constructed with.
 */
using System.Linq;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne.Actions.Interval;
using Monosyne;
using TelmeRia.Core.AnimationActivators;
using Monosyne.Actions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelScatterAnimationComponent : NoWinLinesScatterAnimationComponent
    {
        /// <summary>
        /// These collaborators and numbers are only stored here and passed unchanged to each stop
        /// action this component builds.
        /// </summary>
        private readonly IExpandableReelScaleBgComponent _scale;
        private readonly IExpandableReelOperation _operation;
        private readonly IExpandableReelAnimation _animation;
        private readonly IReelsEffect _shake;
        private readonly int _simpleLineCount;
        private readonly int _fakeIconId;
        private readonly int _timeBeforeScale;
        private readonly int _timeBetweenScale;
        private readonly int _reelOffset;

        public ExpandableReelScatterAnimationComponent(IExpandableReelScaleBgComponent scale, IExpandableReelAnimation animation, IExpandableReelOperation operation, IReelsEffect shake,
            int simpleLineCount, int fakeIconId, int timeBeforeScale, int timeBetweenScale, int reelOffset)
        {
            _scale = scale;
            _animation = animation;
            _simpleLineCount = simpleLineCount;
            _fakeIconId = fakeIconId;
            _operation = operation;
            _timeBeforeScale = timeBeforeScale;
            _timeBetweenScale = timeBetweenScale;
            _reelOffset = reelOffset;
            _shake = shake;
        }

        /// <summary>
        /// Uses the regular spin config and sound model. The anticipation activator is null when
        /// the environment has no activator list or the list is empty.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r) => new ExpandableReelSlotStopAction(
            MachineEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, 
            GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator?.FirstOrDefault(),
            _scale, _operation, _animation, MachineEnvironment, _shake, _simpleLineCount, _fakeIconId, _timeBeforeScale, _timeBetweenScale, _reelOffset);
    }
}

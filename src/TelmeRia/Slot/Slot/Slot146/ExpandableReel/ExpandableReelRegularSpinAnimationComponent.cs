/*
 * Builds the start-spin and stop-spin actions for regular spins in the expandable reel feature.
 * The constructor stores the same collaborators and numbers as the free-spins variant. Both
 * factory methods take the spin config and sound model from the base class's regular-spin getters
 * instead of from parameters. ExpandableReelStartSpinAction and ExpandableReelSlotStopAction
 * receive the shared scale, operation and offset, so start and stop agree on reel layout.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne.Actions.Interval;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelRegularSpinAnimationComponent : NoWinLinesRegularSpinAnimationComponent
    {
        private readonly IExpandableReelScaleBgComponent _scale;
        private readonly IExpandableReelOperation _operation;
        private readonly IExpandableReelAnimation _animation;
        private readonly IReelsEffect _shake;
        private readonly int _simpleLineCount;
        private readonly int _fakeIconId;
        private readonly int _timeBeforeScale;
        private readonly int _timeBetweenScale;
        private readonly int _reelOffset;

        public ExpandableReelRegularSpinAnimationComponent(IExpandableReelScaleBgComponent scale, IExpandableReelAnimation animation, IExpandableReelOperation operation, IReelsEffect shake, int simpleLineCount, int fakeIconId, int timeBeforeScale, int timeBetweenScale, int reelOffset)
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
        /// The start sound comes from the regular sound model, and the spin config from
        /// GetRegularSpinConfig, since this override receives no config.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation()
        {
            return new ExpandableReelStartSpinAction(MachineEnvironment.ReelEngine, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.LineRenderObject, GetRegularSoundModel().GetStartSpinSound(), GetRegularSpinConfig(), _scale, _operation, _reelOffset);
        }

        /// <summary>
        /// The stop action needs the full set, including the fake icon id, the simple line count
        /// and both scale timings. It uses these to decide from r.ViewReels which reels expand and
        /// when.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            return new ExpandableReelSlotStopAction(MachineEnvironment.ReelEngine, r.ViewReels, GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(), MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), _scale, _operation, _animation, MachineEnvironment, _shake, _simpleLineCount, _fakeIconId, _timeBeforeScale, _timeBetweenScale, _reelOffset);
        }
    }
}

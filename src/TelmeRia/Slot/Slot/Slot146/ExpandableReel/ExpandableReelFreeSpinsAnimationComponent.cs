/*
 * Builds the start-spin and stop-spin actions that the free-spins cycle runs for the expandable
 * reel feature. The constructor stores the background-scale component, the reel operation helper,
 * the reel animation, the shake effect and the timing and layout numbers. The two factory methods
 * pass these, unchanged, into ExpandableReelStartSpinAction and ExpandableReelSlotStopAction, so
 * both actions share one set of collaborators. The base class decides when each method is called.
 * The anticipator is the first entry of the environment's list, or null when that list is null or
 * empty.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.NoWinLines.Animations;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne.Actions.Interval;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelFreeSpinsAnimationComponent : NoWinLinesFreeSpinAnimationComponent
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

        public ExpandableReelFreeSpinsAnimationComponent(IExpandableReelScaleBgComponent scale, IExpandableReelAnimation animation, IExpandableReelOperation operation, IReelsEffect shake, int simpleLineCount, int fakeIconId, int timeBeforeScale, int timeBetweenScale, int reelOffset)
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
        /// Uses the spinConfig the base class passes in and takes the start sound from the
        /// free-spin sound model rather than the regular one.
        /// </summary>
        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            return new ExpandableReelStartSpinAction(MachineEnvironment.ReelEngine, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.LineRenderObject, MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(), spinConfig, _scale, _operation, _reelOffset);
        }

        /// <summary>
        /// The stop action gets the landed view reels from the response plus the same _scale,
        /// _operation and _reelOffset the start action used, so both phases compute reel layout the
        /// same way.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            return new ExpandableReelSlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels, spinConfig, MachineEnvironment.GameConfig.AnticipationConfig, soundModel, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(), _scale, _operation, _animation, MachineEnvironment, _shake, _simpleLineCount, _fakeIconId, _timeBeforeScale, _timeBetweenScale, _reelOffset);
        }
    }
}

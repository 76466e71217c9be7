/*
 * Adds the expandable-reel feature to the normal reel stop when the operation reports that the
 * stopped symbols trigger it. In that case a popup-opened message is sent first. The base stop
 * then runs in parallel with the feature: the reel animation and shake play together, alongside a
 * timed sequence that scales the scene, then scales each reel and replaces the render system's
 * visible entity positions. A popup-closed message is sent when the combined action finishes.
 */
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene;
using Monosyne.Services;
using ReelsEngine.Systems;
using static Monosyne.Actions.ActionInterface;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelSlotStopAction : SlotStopAction
    {
        private readonly IExpandableReelOperation _operation;
        private readonly IExpandableReelScaleBgComponent _scale;
        private readonly ExpandableReelReelEngine _engine;
        private readonly IExpandableReelAnimation _animation;
        private readonly IReelsEffect _shake;
        private readonly MachineEnvironment _environment;
        private readonly int _simpleLineCount;
        private readonly int _fakeIconId;
        private readonly int _timeBeforeScale;
        private readonly int _timeBetweenScale;
        private readonly int _reelOffset;

        public ExpandableReelSlotStopAction(ReelEngine engine, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels,
            ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator,
            IExpandableReelScaleBgComponent scale, IExpandableReelOperation operation, IExpandableReelAnimation animation, MachineEnvironment environment,
            IReelsEffect shake, int simpleLineCount, int fakeIconId, int timeBeforeScale, int timeBetweenScale, int reelOffset) : 
            base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            _operation = operation;
            _scale = scale;
            // The cast throws if the engine is not an ExpandableReelReelEngine, so this action
            // only works with that engine.
            _engine = (ExpandableReelReelEngine)engine;
            _animation = animation;
            _environment = environment;
            _simpleLineCount = simpleLineCount;
            _fakeIconId = fakeIconId;
            _timeBeforeScale = timeBeforeScale;
            _timeBetweenScale = timeBetweenScale;
            _reelOffset = reelOffset;
            _shake = shake;
        }

        protected override AbstractIntervalAction Build()
        {
            // Without the feature the result is the plain base stop, and no popup messages are
            // sent.
            if(!_operation.IsFeatureEnable(ViewReels, _fakeIconId, _simpleLineCount))
                return base.Build();

            _environment.EventAggregator.SendMessage<PopupIsOpened>();

            // The reel format's values are measured against _simpleLineCount: a value equal to it
            // maps to scale key 0, the baseline.
            var reelFormat = _operation.ReelFormat(ViewReels, _fakeIconId, _simpleLineCount);
            // Example with _simpleLineCount 3 and values 3, 5 and 4. After _timeBeforeScale the
            // scene scales to key 2. After _timeBetweenScale the reels get keys 0, 2 and 1, and
            // then the visible positions are replaced.
            var feature = new ParallelInterval(
                new ParallelInterval(
                    _animation.GetReelAnimation(_engine.ReelConfig.ReelCount, new Vector2D(_scale.ReelDelta, 0f),
                        _engine.ReelConfig.SymbolSize, reelFormat.Values.ToList()),
                    _shake.GetEffectAction()),
                new SequenceInterval(
                    new EmptyIntervalAction(_timeBeforeScale),
                    _scale.ScaleScene(reelFormat.Values.Max() - _simpleLineCount),
                    new EmptyIntervalAction(_timeBetweenScale),
                    new SequenceInterval(
                        _scale.ScaleReels(reelFormat.Values.Select(x=>x - _simpleLineCount).ToList()),
                        new FuncIntervalAction(() => _engine.GetRenderSystem.VisibleEntitiesPositions = _operation.ChangeVisibleEntities(reelFormat, _engine.ReelConfig.LineCount, _engine.ReelConfig.SymbolSize, _reelOffset))
                    )));


            // The base stop and the feature start together, so the reels stop while the expansion
            // plays.
            var seq = new ParallelInterval(base.Build(), feature);

            // Tied to Done of the combined action, so the popup closes only after both the stop
            // and the feature have ended.
            seq.Done += () => _environment.EventAggregator.SendMessage<PopupIsClosed>();

            return seq;
        }
    }
}

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Scale;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

namespace TelmeRia.Slot.MultiEngine.Actions.Scale
{
    /// <summary>
    /// The regular spin's wins on a multi-engine slot that draws no lines: each engine pulses the
    /// holder of its animated icons while the win icons play. A regular spin shows all wins of the
    /// engine together, then each win in turn, with the win sound; an auto spin shows them once
    /// together at the free-spin pace. The holders pulse about their middle unless a slot moves the
    /// origin (GetOriginShift).
    /// </summary>
    public class MultiEngineScaleRegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        protected ReadOnlyCollection<GameComponent> _objectsToScale;

        public override void Initialize()
        {
            base.Initialize();
            _objectsToScale = MultiEngineScaleObjects.Find(MachineEnvironment, _slotParams, _reelEngines.Count, GetOriginShift);
        }

        /// <summary>
        /// Where the holder's scale origin moves to, from its own origin.
        /// </summary>
        protected virtual Vector2D GetOriginShift(GameComponent holder, int engineIndex)
        {
            return holder.GetSize().GetMidpoint();
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i =>
            {
                var winLines = _responseHolder.SubWinLines[i];
                if (winLines.Count == 0)
                {
                    return new EmptyIntervalAction(0);
                }
                var config = _slotState.GetSpinConfig(_gameConfigs[i]);
                var sound = soundModelFactory.GetWinSound();
                var actions = new List<AbstractIntervalAction>
                {
                    new PlaySoundAction(sound),
                    new AllScaleBlinkAction(_reelEngines[i], winLines, _responseHolder.SubViewReels[i], config, sound, _objectsToScale[i])
                };
                foreach (var line in winLines)
                {
                    actions.Add(new AllScaleBlinkAction(_reelEngines[i], new List<Line> { line }, _responseHolder.SubViewReels[i], config, sound, _objectsToScale[i]));
                }
                actions.Add(new StopSoundAction(sound));
                return new SeriesAction(actions);
            });
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new AutoSpinScaleAction(_reelEngines[i], _responseHolder.SubWinLines[i],
                _responseHolder.SubViewReels[i], _gameConfigs[i].FreeSpinConfig, soundModelFactory.GetWinSound(), _objectsToScale[i]));
        }
    }
}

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
    /// The scatter win on a multi-engine slot that draws no lines: each engine pulses the holder of
    /// its animated icons while its scatter icons play (ScatterScaleAction).
    /// </summary>
    public class MultiEngineScaleScatterAnimationComponent : MultiEngineScatterAnimationComponent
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

        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return CreateAllEnginesParallelAction(i => new ScatterScaleAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], _slotState.GetSpinConfig(_gameConfigs[i]), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(), _multiScattersIndexes[i], _objectsToScale[i]));
        }

        /// <summary>
        /// One action for each engine, all run together.
        /// </summary>
        protected AbstractIntervalAction CreateAllEnginesParallelAction(System.Func<int, AbstractIntervalAction> createAction)
        {
            return _reelEngines.CreateAllEnginesParallelAction(createAction);
        }

        /// <summary>
        /// One action for each engine, in series, after the anticipation's pan and zoom.
        /// </summary>
        protected AbstractIntervalAction CreateAnticipationAllEnginesSeriesAction(System.Func<int, AbstractIntervalAction> createAction)
        {
            return _reelEngines.CreateAnticipationAllEnginesSeriesAction(_gameConfigs, createAction);
        }
    }
}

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
    /// The free spins' wins on a multi-engine slot that draws no lines: each engine pulses the holder
    /// of its animated icons while its win icons play (FreeSpinScaleAction), and its scatter icons
    /// the same way as the free spins begin (ScatterScaleAction).
    /// </summary>
    public class MultiEngineScaleFreeSpinAnimationComponent : MultiEngineFreeSpinAnimationComponent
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

        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new FreeSpinScaleAction(_reelEngines[i], _responseHolder.SubWinLines[i],
                _responseHolder.SubViewReels[i], spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound(), _objectsToScale[i]));
        }

        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i => new ScatterScaleAction(_reelEngines[i], _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i], _slotState.GetSpinConfig(_gameConfigs[i]), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(), _multiScattersIndexes[i], _objectsToScale[i]));
        }
    }
}

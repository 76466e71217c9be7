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
    /// The bonus win on a multi-engine slot that draws no lines: each engine pulses the holder of its
    /// animated icons while the icons of its wins that hold a bonus icon play, with the win sound.
    /// </summary>
    public class MultiEngineScaleBonusAnimationComponent : MultiEngineBonusAnimationComponent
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

        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            return _reelEngines.CreateAllEnginesParallelAction(i =>
            {
                var viewReels = _responseHolder.SubViewReels[i];
                var bonusLines = _responseHolder.SubWinLines[i].Where(line => line.IconsIndexes.Any(index =>
                    _multiBonusIndexes[i].Contains(viewReels[index % viewReels.Count][index / viewReels.Count]))).ToList();
                var sound = GetRegularSoundModel().GetWinSound();
                return new SeriesAction(new PlaySoundAction(sound),
                    new AllScaleBlinkAction(_reelEngines[i], bonusLines, viewReels, _slotState.GetSpinConfig(_gameConfigs[i]), sound, _objectsToScale[i]),
                    new StopSoundAction(sound));
            });
        }
    }
}

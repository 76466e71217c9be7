/*
 * Builds the regular spin win line animation for a multi-engine slot by reusing the slot 141 line
 * action. It passes a "repeated" mode string and the win sound from the sound model.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Animations;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot141.Animation;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot214.Animations
{
    internal class Slot214RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            var configs = new List<TelmeRia.Core.BaseGame.Config.ISpinConfig>();
            // Builds one spin config per reel engine in the same order, so the line action pairs
            // engine i with config i. This expects _gameConfigs to hold at least as many entries
            // as _reelEngines.
            for (var i = 0; i < _reelEngines.Count; i++)
            {
                configs.Add(MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]));
            }

            return new Slot141RegularSpinLineAction(
                _reelEngines, 
                _responseHolder.SubViewReels, 
                _responseHolder.SubWinLines, 
                _slotParams.MultiLineModels, 
                _linesRenderObjects, configs, "repeated", 
                _multiWildsIndexes, _multiBonusIndexes, _multiScattersIndexes,
                soundModelFactory.GetWinSound());
        }
    }
}

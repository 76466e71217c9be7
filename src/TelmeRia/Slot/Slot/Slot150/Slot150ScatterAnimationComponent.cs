/*
 * Plays a mixed scatter line action on every reel engine at once. Each action is built from that
 * engine's own reels, win lines, line models, render objects and spin config.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot118;
using Monosyne.Actions.Interval;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150ScatterAnimationComponent : Slot118ScatterAnimationComponent
    {
        public Slot150ScatterAnimationComponent(Slot118Config customGameConfig, IList<ILandingAnimator> landingAnimators) : base(customGameConfig, landingAnimators)
        {
        }

        /// <summary>
        /// Builds one mixed scatter action per engine index and runs them in parallel. Each gets
        /// the "repeated" mode string, the regular win and start-spin sounds, and the icon index of
        /// every scatter icon in that engine's params.
        /// </summary>
        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return MultiEngineUtils.CreateAllEnginesParallelAction(_reelEngines, i => new Slot150MixedScatterIconsLineAction(
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _responseHolder.SubWinLines[i],
                _slotParams.MultiLineModels[i],
                _linesRenderObjects[i],
                MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                _slotParams.Params[i].ScatterIcons.Select((ReelsEngine.IconDescr icon) => icon.IconIndex)));
        }
    }
}

using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Actions.NoWinLines.Animations
{
    /// <summary>
    /// The regular spin's animations on a slot that draws no pay lines: the wins are shown by their
    /// icons framed one by one (RegularSpinNoWinLineAction), or all together in auto spins
    /// (AutoSpinNoWinLineAction, at the free-spin pace).
    /// </summary>
    public class NoWinLinesRegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new RegularSpinNoWinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                                  MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, _wildsIconsIndexes,
                                                  _bonusIconsIndexes, _scatterIconsIndexes, soundModelFactory.GetWinSound());
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response, IReelSoundModel soundModelFactory)
        {
            return new AutoSpinNoWinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                               MachineEnvironment.LineRenderObject, MachineEnvironment.GameConfig.FreeSpinConfig, soundModelFactory.GetWinSound());
        }
    }
}

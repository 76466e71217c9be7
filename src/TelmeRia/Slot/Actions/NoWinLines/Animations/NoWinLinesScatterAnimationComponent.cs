using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Actions.NoWinLines.Animations
{
    /// <summary>
    /// The scatter win on a slot that draws no pay lines: the scatter icons the scatter wins name are
    /// framed and play (ScatterNoWinLineAction).
    /// </summary>
    public class NoWinLinesScatterAnimationComponent : ScatterAnimationComponent
    {
        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return new ScatterNoWinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                              MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                              GetRegularSoundModel().GetStartSpinSound(), MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex));
        }
    }
}

using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Actions.NoWinLines.Animations
{
    /// <summary>
    /// The free spins' animations on a slot that draws no pay lines: the wins of a free spin are
    /// shown by their icons framed all together (FreeSpinNoWinLineAction), and the scatter win that
    /// starts them by the scatter icons it names (ScatterNoWinLineAction).
    /// </summary>
    public class NoWinLinesFreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new FreeSpinNoWinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                               MachineEnvironment.LineRenderObject, spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound());
        }

        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            return new ScatterNoWinLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                              MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                              GetRegularSoundModel().GetStartSpinSound(), MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex));
        }
    }
}

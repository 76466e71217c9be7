using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The scatter win of a slot with several scatter icons, paid one scatter after the other: each
    /// scatter icon on the reels, in the order of the slot's scatter icons, is shown by its own
    /// ScatterLineAction.
    /// </summary>
    public class SequenceScatterPayComponent : ScatterAnimationComponent
    {
        protected override AbstractIntervalAction BuildScatterLineAnimation(SpinResponse response)
        {
            return new SeriesAction(GetLandedScatterIcons(response.ViewReels).Select(icon =>
                (AbstractIntervalAction)new ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                      MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                      GetRegularSoundModel().GetStartSpinSound(), new[] { icon })));
        }

        /// <summary>
        /// The slot's scatter icons that are on the reels, each once.
        /// </summary>
        protected IEnumerable<int> GetLandedScatterIcons(List<List<int>> viewReels)
        {
            return MachineEnvironment.SlotParams.ScatterIcons
                .Select(icon => icon.IconIndex)
                .Distinct()
                .Where(icon => viewReels.Any(reel => reel.Contains(icon)));
        }
    }
}

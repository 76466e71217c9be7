using System.Collections.Generic;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The view's pan and zoom over the engines of a multi-engine slot, played alongside their actions.
    /// The engines' game configs hold no pan or zoom, so the move takes no time.
    /// </summary>
    public class PanZoomAction : AbstractIntervalAction
    {
        public PanZoomAction()
        {
            DurationInMilliseconds = 0;
        }

        /// <summary>
        /// The pan-zoom part of an action over the given engines, to be followed by the engines' own actions.
        /// </summary>
        public static IEnumerable<AbstractIntervalAction> CreatePartial(IEnumerable<IGameConfig> gameConfigs)
        {
            yield return new PanZoomAction();
        }
    }
}

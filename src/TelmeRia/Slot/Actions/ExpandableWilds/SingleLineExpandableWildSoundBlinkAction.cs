using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
    /// <summary>
    /// One win line of a slot with expandable wilds: the line blinks and, of its icons, only those
    /// whose ids are given play their animation, and with it their sound. The icons on an expanded
    /// reel are not animated here: the wild activator cycles them (see
    /// BaseExpandableWildLineAction.CollectLineAction).
    /// </summary>
    public class SingleLineExpandableWildSoundBlinkAction : SingleLineBlinkAction
    {
        private readonly List<int> _soundIcons;

        public SingleLineExpandableWildSoundBlinkAction(IReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
                                                        ISpinConfig config, string animation, AnimationLinesDataItem animationData, List<int> soundIcons,
                                                        IReelAnimationActivator wildActivator)
            : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData)
        {
            _soundIcons = soundIcons;
        }

        protected override AbstractIntervalAction Build()
        {
            var icons = AnimationData.IconsBatch.Where(icon => icon.IsAnimated && _soundIcons.Contains(icon.DrawableIndex)).ToList();
            return new SeriesAction(ActionPlans.Line.AddLinesToDraw(LineRenderer, AnimationData.LinesBatch),
                                    new SeriesAction(icons.Select(icon => StartAnimationOnIcon(icon.Reel, icon.Line))),
                                    GetBlinkAction(),
                                    new SeriesAction(icons.Select(icon => StopAnimationOnIcon(icon.Reel, icon.Line))),
                                    ActionPlans.Line.ClearLines(LineRenderer));
        }
    }
}

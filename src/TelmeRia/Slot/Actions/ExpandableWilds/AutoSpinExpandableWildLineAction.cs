using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.ExpandableWilds
{
    /// <summary>
    /// The win lines of an auto spin with expandable wilds: the wilds expand, all lines show once
    /// together with the win sound (blinking when no wild expanded), and the wilds stop.
    /// </summary>
    public class AutoSpinExpandableWildLineAction : BaseExpandableWildLineAction
    {
        public AutoSpinExpandableWildLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                                IReelsLinesObject lineRenderer, ISpinConfig config, List<int> wildIcons, ISoundPlayerWrapper winSound,
                                                IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, IExpandableWildOperations wildOperations)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, null, wildIcons, winSound, wildEnumerator, wildActivator, wildOperations)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
            {
                return new EmptyIntervalAction(0);
            }
            return WithExpandedWilds(new SeriesAction(new PlaySoundAction(WinSound), AllLineBlinkAction(WildReels.Count == 0), new StopSoundAction(WinSound)));
        }
    }
}

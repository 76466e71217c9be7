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
    /// The scatter win with expandable wilds: the wilds expand; the spin sound stops when every
    /// win is a scatter (line index 0) win, else the win lines blink together with the win sound;
    /// then the icons of the scatter win play the animation with the win sound, and the wilds stop.
    /// </summary>
    public class ScatterExpandableWildLineAction : BaseExpandableWildLineAction
    {
        protected readonly ISoundPlayerWrapper SpinSound;
        protected readonly List<int> ScatterIcons;

        public ScatterExpandableWildLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
                                               IReelsLinesObject lineRenderer, ISpinConfig config, string animation, ISoundPlayerWrapper winLinesSound,
                                               ISoundPlayerWrapper spinSound, IEnumerable<int> scatterIcons, List<int> wildIcons,
                                               IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator, IExpandableWildOperations wildOperations)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, winLinesSound, wildEnumerator, wildActivator, wildOperations)
        {
            SpinSound = spinSound;
            ScatterIcons = scatterIcons?.ToList() ?? new List<int>();
        }

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();
            if (WinLines.All(line => line.LineIndex == 0))
            {
                actions.Add(CreateStopSoundAction());
            }
            else
            {
                actions.Add(new PlaySoundAction(WinSound));
                actions.Add(AllLinesBlinkAction());
                actions.Add(new StopSoundAction(WinSound));
            }
            actions.Add(CreateSingleLineSoundBlinkAction(CreateAnimationItem()));
            return WithExpandedWilds(new SeriesAction(actions));
        }

        protected virtual AbstractIntervalAction CreateStopSoundAction()
        {
            return new StopSoundAction(SpinSound);
        }

        protected virtual AbstractIntervalAction AllLinesBlinkAction()
        {
            return AllLineBlinkAction(GetColoringLines());
        }

        protected virtual AbstractIntervalAction CreateSingleLineSoundBlinkAction(AnimationLinesDataItem item)
        {
            return new SingleLineSoundBlinkAction(Engine, WinLines, item, new List<int>(), WinSound, LineModel, LineRenderer, Config, Animation);
        }

        /// <summary>
        /// The icons of the scatter win, each framed by its symbol bound line.
        /// </summary>
        protected virtual AnimationLinesDataItem CreateAnimationItem()
        {
            var item = new AnimationLinesDataItem();
            var line = GetScatterLine(ReelCount);
            if (line?.IconsIndexes == null)
            {
                return item;
            }
            foreach (var index in line.IconsIndexes)
            {
                item.LinesBatch.Add(LineModel.GetSymbolBoundLine(index).Clone());
                item.IconsBatch.Add(GetIconInfo(index));
            }
            return item;
        }

        /// <summary>
        /// The first win with line index 0 whose first icon is a scatter icon, or null.
        /// </summary>
        protected virtual Line GetScatterLine(int reelCount)
        {
            return WinLines.FirstOrDefault(line => line.LineIndex == 0 && line.IconsIndexes.Count > 0
                && ScatterIcons.Contains(ViewReels[line.IconsIndexes[0] % reelCount][line.IconsIndexes[0] / reelCount]));
        }

        protected IconIndex GetIconInfo(int index)
        {
            return new IconIndex(index % ReelCount, index / ReelCount, ViewReels[index % ReelCount][index / ReelCount]);
        }
    }
}

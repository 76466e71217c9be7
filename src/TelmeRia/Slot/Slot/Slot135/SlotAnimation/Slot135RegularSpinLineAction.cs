/*
 * Line win action for regular spins that reuses the expandable wild line behavior. It changes only
 * which icons animate and play sound on a single line. Every constructor argument is forwarded to
 * the base class unchanged. For each line, the override builds the icon list and wraps a
 * sound-and-blink expandable wild action with CollectLineAction.
 */
using Autofac;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Icons;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.ExpandableWilds;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot135.SlotAnimation
{
    internal class Slot135RegularSpinLineAction : RegularSpinExpandableWildLineAction
    {
        public Slot135RegularSpinLineAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            ISpinConfig config,
            string animation,
            List<int> wildIndexes,
            List<int> bonusIndexes,
            List<int> scatterIndexes,
            ISoundPlayerWrapper sound,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator,
            IExpandableWildOperations wildOperations)
            : base(
                engine,
                viewReels,
                winLines,
                lineModel,
                lineRenderer,
                config,
                animation,
                wildIndexes,
                bonusIndexes,
                scatterIndexes,
                sound,
                wildEnumerator,
                wildActivator,
                wildOperations)
        {
        }

        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            // Copying the wild index list keeps the additions below out of the base class's own
            // list.
            var iconIndexes = new List<int>(_wildIndexes); //icons which would play sound and run animations

            // Range(19, 9) yields the nine indexes 19 through 27, which are appended after the
            // wild indexes.
            iconIndexes.AddRange(Enumerable.Range(19, 9));

            // The extended list is passed as the icon indexes of the blink action, alongside the
            // shared engine, line model, renderer and wild activator.
            return CollectLineAction(line, new SingleLineExpandableWildSoundBlinkAction(
                Engine,
                WinLines,
                LineModel,
                LineRenderer,
                Config,
                Animation,
                CreateAnimationItem(line),
                iconIndexes,
                WildActivator));
        }
    }
}

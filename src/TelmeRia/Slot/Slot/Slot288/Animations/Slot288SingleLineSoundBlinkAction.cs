/*
 * Applies the expanded-icon hook of Slot288SingleLineBlinkAction to the sound-playing blink
 * action. Each winning cell's animation runs in parallel with the AnimAsync of the first Slot288
 * expanded icon that covers it. Every constructor argument after the expanded icon holder is
 * optional and goes straight to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Lines;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons;
using TelmeRia.Slot.Slot.Slot288.ExpandedIcons.Icon;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot288.Animations
{
    internal class Slot288SingleLineSoundBlinkAction : SingleLineSoundBlinkAction
    {
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;

        /// <summary>
        /// Only the holder is stored here; the wild icons, sound wrapper and line settings go to
        /// the base class.
        /// </summary>
        public Slot288SingleLineSoundBlinkAction(IReelEngine engine, 
            IEnumerable<Line> winLines, 
            AnimationLinesDataItem animationData, 
            IEnumerable<int> wildIcons,
            Slot288ExpandedIconHolder expandedIconHolder,
            ISoundPlayerWrapper noSoundAction = null,
            ILineModel lineModel = null, 
            IReelsLinesObject lineRenderer = null, 
            ISpinConfig config = null, 
            string animation = null,
            string singleAnimName = null) : base(engine, winLines, animationData, wildIcons, noSoundAction, lineModel, lineRenderer, config, animation, singleAnimName)
        {
            _expandedIconHolder = expandedIconHolder;
        }

        protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // The base cell animation and the expanded icon's start are combined, so one interval
            // covers both.
            return new ParallelInterval(base.StartAnimationOnIcon(reelIndex, lineIndex), 
                GetExpandedIconAnimationStart(reelIndex, lineIndex));
        }

        private AbstractIntervalAction GetExpandedIconAnimationStart(int reelIndex, int lineIndex)
        {
            ISlot288ExpandedIcon icon = GetExpandedIcon(reelIndex, lineIndex);
            if (icon != null)
            {
                return new LazyTaskAction(icon.AnimAsync, CancellationToken.None);
            }

            // A zero-length placeholder keeps the parallel interval valid when the cell has no
            // expanded icon.
            return new EmptyIntervalAction(0);
        }

        private ISlot288ExpandedIcon GetExpandedIcon(int reelIndex, int lineIndex)
        {
            var icons = _expandedIconHolder.GetIcons();

            // Overlapping expanded icons resolve to the first in the holder's order. For a 2x2
            // icon at (3,1), cell (4,2) matches but cell (5,2) does not.
            return icons.FirstOrDefault(i =>
                i.ReelsPosition.X <= reelIndex && 
                i.ReelsPosition.X + i.ReelsSize.Width - 1 >= reelIndex &&
                i.ReelsPosition.Y <= lineIndex && 
                i.ReelsPosition.Y + i.ReelsSize.Height - 1 >= lineIndex  
            );
        }
    }
}

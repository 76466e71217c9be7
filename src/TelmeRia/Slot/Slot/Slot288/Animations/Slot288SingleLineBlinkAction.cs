/*
 * Extends the single-line blink animation for Slot288 expanded icons. When a winning cell is
 * covered by an expanded icon, that icon's own animation starts alongside the regular cell
 * animation. The expanded icons are read from the holder when each cell's animation is built, and
 * the first one whose rectangle covers the cell is used.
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

namespace TelmeRia.Slot.Slot.Slot288.Animations
{
    internal class Slot288SingleLineBlinkAction : SingleLineBlinkAction
    {
        private readonly Slot288ExpandedIconHolder _expandedIconHolder;

        public Slot288SingleLineBlinkAction(IReelEngine engine, 
            IEnumerable<Line> winLines, 
            ILineModel lineModel, 
            IReelsLinesObject lineRenderer, 
            ISpinConfig config,
            string animation,
            AnimationLinesDataItem animationData, 
            Slot288ExpandedIconHolder expandedIconHolder,
            string singleAnimName = null) : base(engine, winLines, lineModel, lineRenderer, config, animation, animationData, singleAnimName)
        {
            _expandedIconHolder = expandedIconHolder;
        }

        protected override AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
        {
            // Both branches start together. When no expanded icon covers the cell, the second
            // branch is a zero-length action, so only the base animation plays.
            return new ParallelInterval(base.StartAnimationOnIcon(reelIndex, lineIndex), 
                GetExpandedIconAnimationStart(reelIndex, lineIndex));
        }

        private AbstractIntervalAction GetExpandedIconAnimationStart(int reelIndex, int lineIndex)
        {
            ISlot288ExpandedIcon icon = GetExpandedIcon(reelIndex, lineIndex);
            if (icon != null)
            {
                // Run with CancellationToken.None, so no outside cancellation token is passed into
                // AnimAsync.
                return new LazyTaskAction(icon.AnimAsync, CancellationToken.None);
            }

            return new EmptyIntervalAction(0);
        }

        private ISlot288ExpandedIcon GetExpandedIcon(int reelIndex, int lineIndex)
        {
            var icons = _expandedIconHolder.GetIcons();

            return icons.FirstOrDefault(i => 
                i.ReelsPosition.X <= reelIndex && 
                i.ReelsPosition.X + i.ReelsSize.Width - 1 >= reelIndex &&
                i.ReelsPosition.Y <= lineIndex && 
                i.ReelsPosition.Y + i.ReelsSize.Height - 1 >= lineIndex  
            );
        }
    }
}

/*
 * Icon enumerator for long icons that rewrites reel contents for this slot. GetNext maps long icon
 * indexes to their base index, keeps a scatter only when it can start a long scatter run, and
 * replaces indexes outside the valid range with random icons. SetWinTapes turns free-spin wilds
 * into ordinary wilds, marks the tail cells of girl and scatter runs with -1, and records for each
 * reel how far a long win reaches. SetMappedWinIndex then uses that record, once the last line is
 * mapped, to fill the cells above the view. SymbolPlacementSystem must be set before
 * SetMappedWinIndex runs.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Difficulty;
using TelmeRia.Core.Icons;
using TelmeRia.Slot.LongIcons;
using ReelsEngine;
using ReelsEngine.Systems;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot90
{
    class MermaidFantasyIconEnumerator : LongIconEnumerator, ISymbolPlacementSystemAware
    {
        private readonly int _offset;
        private readonly List<int> _longIconIndexes;
        /// <summary>
        /// For each reel, the value from the last SetWinTapes call, read later when cells above the
        /// view are filled.
        /// </summary>
        private readonly int[] _longWinPositions;

        public MermaidFantasyIconEnumerator(int reelCount, int lineCount, List<IconDescr> longIcons, int offset)
            : base(reelCount, lineCount, longIcons)
        {
            // Stored as offset + 1; it bounds both the run-length arithmetic and the number of
            // cells rewritten above the view.
            _offset = offset + 1;
            _longIconIndexes = longIcons.Select(icon => icon.IconIndex).ToList();
            _longWinPositions = new int[reelCount];
        }

        /// <summary>
        /// True when the index falls inside some long icon's span: from its base index up to base +
        /// Length - 1.
        /// </summary>
        private bool ValidateIconIndex(int index)
        {
            foreach (var icon in longIcons)
            {
                for (int i = 0; i < icon.Length; i++)
                {
                    if (LongIconLineUtils.GetLongIconIndex(icon.IconIndex) + i == index)
                        return true;
                }
            }
            return false;
        }

        public override int GetNext(int reelIndex, uint enumerationIndex)
        {
            var index = base.GetNext(reelIndex, enumerationIndex);

            if (_longIconIndexes.Contains(index))
            {
                index = LongIconLineUtils.GetLongIconIndex(index);
            }

            if (index == LongIconLineUtils.GetLongIconIndex(MermaidFantasyConstats.SCATTER_INDEX))
            {
                var nextIndex = base.GetNext(reelIndex, enumerationIndex + 1);
                // A scatter followed by another scatter piece gives -1, the same empty marker that
                // SetWinTapes writes on a run's tail cells.
                if (LongIconLineUtils.GetLongIconIndex(nextIndex) == index || nextIndex == MermaidFantasyConstats.SCATTER_INDEX)
                {
                    return -1;
                }

                // A scatter keeps its base index only when the cell before it is a scatter, -1, or
                // the long scatter's second segment; at position 0 it always becomes a random
                // icon.
                if (enumerationIndex > 0)
                {
                    var prevIndex = base.GetNext(reelIndex, enumerationIndex - 1);
                    if (prevIndex != MermaidFantasyConstats.SCATTER_INDEX
                        && prevIndex != -1
                        && prevIndex != LongIconLineUtils.GetLongIconIndex(MermaidFantasyConstats.SCATTER_INDEX) + 1)
                    {
                        return MermaidFantasyUtils.GetRandomIndex();
                    }
                }
                else
                {
                    return MermaidFantasyUtils.GetRandomIndex();
                }
            }

            // Indexes up to MAX_ICON_INDEX pass through unchanged; larger ones are kept only when
            // they are a valid long icon segment.
            index = index <= MermaidFantasyConstats.MAX_ICON_INDEX || ValidateIconIndex(index) ? 
                index : 
                MermaidFantasyUtils.GetRandomIndex();

            return index;
        }

        public override void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            _longWinPositions[reel] = 0;
            var tapeList = tapes.ToList();
            for (int i = 0; i < tapeList.Count; i++)
            {
                if (tapeList[i] == MermaidFantasyConstats.FRESPINS_WILD_INDEX)
                {
                    tapeList[i] = MermaidFantasyConstats.ORDINARY_WILD_INDEX;
                }
            }
            for (int i = 0; i < tapeList.Count; i++)
            {
                int icon = tapeList[i];
                // Because && binds tighter than ||, this matches girl icons on reels other than
                // 0–2, or a scatter on any reel.
                if (MermaidFantasyConstats.GIRL_INDEXES.Contains(icon)
                    && !MermaidFantasyConstats.SHORT_REELS.Contains(reel) 
                    || icon == MermaidFantasyConstats.SCATTER_INDEX)
                {
                    // Only the first cell of a run is handled, and never at position 0; every
                    // following cell with the same icon is set to -1.
                    if (i > 0 && tapeList[i - 1] != icon)
                    {
                        var j = i + 1;
                        for (; j < tapeList.Count && tapeList[j] == icon; j++)
                        {
                            tapeList[j] = -1;
                        }
                        if (icon == MermaidFantasyConstats.SCATTER_INDEX)
                        {
                            // A scatter run that reaches the end of the tape records 1 for the
                            // reel.
                            if (j == tapeList.Count)
                            {
                                _longWinPositions[reel] = 1;
                            }
                        }
                        else
                        {
                            // Records how much of the long icon lies past the run. With _offset 5
                            // and a girl run from i = 2 ending at j = 5, the value is 5 - 3 = 2.
                            _longWinPositions[reel] = _offset - (j - i);
                        }
                    }
                }
            }
            base.SetWinTapes(reel, tapeList);
        }

        public override void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            // Lines beyond the visible count are ignored and never reach the base class.
            if (line >= lineCount)
                return;

            base.SetMappedWinIndex(reel, line, enumerationId);

            if (line + 1 == lineCount)
            {
                // After the last visible line, walks upward through _offset - 1 cells above it.
                // With _offset 5, i runs from -1 to -4.
                for (int i = -1; i > -_offset; i--)
                {
                    var id = (uint)(enumerationId + i);
                    var index = base.GetNext(reel, id);
                    if (_longIconIndexes.Contains(index))
                    {
                        SymbolPlacementSystem.SetDrawableId(LongIconLineUtils.GetLongIconIndex(index), reel, id);
                    }
                    // For short indexes that are not long icons, cells within the recorded
                    // long-win reach are cleared to -1 and the rest get random icons. With a reach
                    // of 2, i = -1 and -2 are cleared, while -3 and -4 become random.
                    if (!_longIconIndexes.Contains(index) && index < 100)
                    {
                        if (_longWinPositions[reel] + 1 > -i)
                        {
                            SymbolPlacementSystem.SetDrawableId(-1, reel, id);
                        }
                        else
                        {
                            SymbolPlacementSystem.SetDrawableId(MermaidFantasyUtils.GetRandomIndex(), reel, id);
                        }
                    }
                }
            }
        }

        public SymbolPlacementSystem SymbolPlacementSystem { get; set; }
    }
}

/*
 * Supplies per-reel icon ids where some icons stand stacked over consecutive enumeration indices,
 * with each cell tagged by an encoded part number. GetNext reads a window of cells starting at the
 * requested index and, when the first configured long icon that fits (or can be completed by
 * overwriting non-win cells) is found, writes encoded ids into a per-reel override map before
 * answering. Lookups prefer win cells, then the override map, then the spun reels. Win cells
 * arrive through SetWinIndex and SetMappedWinIndex, and once every line of a reel has a mapped
 * index, long icons cut by the win window are extended or cleared in the override map.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;

namespace TelmeRia.Core.Icons
{
    public class LongIconEnumerator : IIconEnumerator
    {
        private List<List<int>> initialReels;
        private List<List<int>> spinedReels;
        /// <summary>
        /// Per reel, one bit per line whose win enumeration index has been set; when it equals
        /// fullReelMask, e.g. 0b111 for 3 lines, the reel's win cells are complete.
        /// </summary>
        private readonly int[] reelMask;
        private readonly int fullReelMask;
        /// <summary>
        /// The tallest long icon; GetNext inspects this many indices starting at the requested one.
        /// </summary>
        private readonly int _windowSize;
        /// <summary>
        /// Per reel, icon ids forced at given enumeration indices; long icon cells hold IconIndex *
        /// 100 + part number.
        /// </summary>
        protected readonly Dictionary<uint, int>[] _map;
        protected int reelCount;
        protected int lineCount;
        protected int[][] winTapes;
        protected uint[][] mappedWinIndex;
        /// <summary>
        /// Tried in list order, and the first descriptor that matches a window is used.
        /// </summary>
        protected List<IconDescr> longIcons;

        public LongIconEnumerator(int reelCount, int lineCount,
                                  List<IconDescr> longIcons)
        {
            reelMask = new int[reelCount];
            fullReelMask = (1 << lineCount) - 1;

            this.reelCount = reelCount;
            this.lineCount = lineCount;
            this.longIcons = longIcons;
            winTapes = new int[reelCount][];
            mappedWinIndex = new uint[reelCount][];

            // Max throws on an empty list, so at least one long icon is required.
            _windowSize = longIcons.Select(longIcon => longIcon.Length).Max();
            _map = new Dictionary<uint, int>[reelCount];
            for (var i = 0; i < reelCount; i++)
            {
                _map[i] = new Dictionary<uint, int>();
            }
        }

        public virtual void SetInitialReels(List<List<int>> initialReels)
        {
            this.initialReels = initialReels;
            for (var i = 0; i < reelCount; i++)
            {
                for (var j = 0; j < lineCount; j++)
                {
                    // Enumeration index j holds the line counted from the bottom: with 3 lines,
                    // index 0 takes row 2 and index 2 takes row 0.
                    _map[i][(uint)j] = initialReels[(lineCount - j - 1)][i];
                }
            }
        }

        public virtual void SetSpinedReels(List<List<int>> spinedReels)
        {
            this.spinedReels = spinedReels;
        }

        public virtual int GetNext(int reelIndex, uint enumerationIndex)
        {
            // Mapping happens before the answer, so overrides written for this window already
            // apply to the requested index.
            var window = GetIconsInWindow(reelIndex, enumerationIndex);
            MapLongIcons(reelIndex, window);

            return GetNextInternal(reelIndex, enumerationIndex);
        }

        public virtual int GetInitial(int reelIndex, uint enumerationId)
        {
            // Initial icons go through the same mapping as spun ones, so GetInitial can also write
            // to _map.
            return GetNext(reelIndex, enumerationId);
        }

        public virtual void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            winTapes[reel] = tapes.ToArray();
        }

        public virtual void SetWinIndex(int reel, int line, int winIndex)
        {
            if (winTapes[reel] == null)
            {
                // Allocated lazily so single cells can be set before or without SetWinTapes.
                winTapes[reel] = new int[lineCount];
            }

            winTapes[reel][line] = winIndex;
        }

        public virtual void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            reelMask[reel] |= (1 << line);
            if (mappedWinIndex[reel] == null)
            {
                mappedWinIndex[reel] = new uint[lineCount];
            }

            mappedWinIndex[reel][line] = enumerationId;

            // An override at a win index is replaced by a plain icon taken _windowSize rows
            // further on, and the walk continues to lower indices while their values are the
            // following parts of the same long icon, since part numbers rise by one per step down.
            if (_map[reel].ContainsKey(enumerationId))
            {
                var tmp = _map[reel][enumerationId];
                _map[reel][enumerationId] = GetNearestNotLongIcon(reel, enumerationId + (uint)_windowSize);
                while (_map[reel].ContainsKey(--enumerationId) &&
                       _map[reel][enumerationId] == ++tmp)
                {
                    _map[reel][enumerationId] = GetNearestNotLongIcon(reel, enumerationId + (uint)_windowSize);
                }
            }

            // Corrections run once all lines are mapped, after which the mask resets for the next
            // round.
            if (reelMask[reel] == fullReelMask)
            {
                reelMask[reel] = 0;
                CorrectLongWinIcons(reel);
            }
        }

        /// <summary>
        /// Returns the line whose mapped index equals enumerationIndex, or -1, with icon set to
        /// that win cell's id.
        /// </summary>
        private int TryGetWinIcon(int reelIndex, uint enumerationIndex, out int icon)
        {
            var mappedWinIndex = -1;
            icon = 0;
            if (this.mappedWinIndex[reelIndex] != null)
            {
                mappedWinIndex = System.Array.FindIndex(this.mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            }

            if (mappedWinIndex != -1)
            {
                icon = winTapes[reelIndex][mappedWinIndex];
            }

            return mappedWinIndex;
        }

        /// <summary>
        /// Win cell first, then the _map override, then the spun reels by index modulo row count;
        /// returns 0 when there are no spun rows or the row is too short for the reel.
        /// </summary>
        private int GetNextInternal(int reelIndex, uint enumerationIndex)
        {
            if (spinedReels.Count > 0)
            {
                if (TryGetWinIcon(reelIndex, enumerationIndex, out var icon) != -1)
                {
                    return icon;
                }

                if (_map != null && _map[reelIndex] != null && _map[reelIndex].TryGetValue(enumerationIndex, out icon))
                {
                    return icon;
                }

                var spinedIndex = (int)(enumerationIndex % spinedReels.Count);
                if (reelIndex < spinedReels[spinedIndex].Count)
                {
                    return spinedReels[spinedIndex][reelIndex];
                }
            }

            return 0;
        }

        private List<KeyValuePair<uint, int>> GetIconsInWindow(int reelNum, uint curEnumerationIndex)
        {
            var window = new List<KeyValuePair<uint, int>>();
            // Inserting at the front puts the highest index first and the requested index last:
            // with window size 3 and index 10 the keys are 12, 11, 10. GetNextInternal is used so
            // reading does not trigger further mapping.
            for (uint i = curEnumerationIndex; i < curEnumerationIndex + _windowSize; i++)
            {
                window.Insert(0, new KeyValuePair<uint, int>(i, GetNextInternal(reelNum, i)));
            }

            return window;
        }

        /// <summary>
        /// True when the first Length entries, the highest indices, all hold the icon.
        /// </summary>
        private bool CheckLongIcon(List<KeyValuePair<uint, int>> window, IconDescr iconDescr)
        {
            var result = true;
            for (var i = 0; i < iconDescr.Length && result; i++)
            {
                result = window[i].Value == iconDescr.IconIndex;
            }

            return result;
        }

        /// <summary>
        /// Otherwise, if the requested index already shows the icon, the Length cells nearest to it
        /// are forced to the icon unless one is a win cell; writes into window happen before that
        /// outcome is known and remain even when it fails, so later descriptors in MapLongIcons see
        /// them.
        /// </summary>
        private bool CheckAndCorrect(List<KeyValuePair<uint, int>> window, int reelIndex, IconDescr iconDescr)
        {
            if (CheckLongIcon(window, iconDescr))
            {
                return true;
            }

            var lastIcon = window.Last();
            var result = lastIcon.Value == iconDescr.IconIndex;
            for (var i = 0; i < iconDescr.Length && result; i++)
            {
                if (TryGetWinIcon(reelIndex, window[window.Count - 1 - i].Key, out var icon) == -1)
                {
                    var tmp = window[window.Count - 1 - i];
                    window[window.Count - 1 - i] = new KeyValuePair<uint, int>(tmp.Key, iconDescr.IconIndex);
                }
                else
                {
                    result = false;
                }
            }

            if (result)
            {
                // Keep only the run at the near end, so the mapping covers the forced cells.
                window.RemoveRange(0, window.Count - iconDescr.Length);
            }

            return result;
        }

        /// <summary>
        /// Each cell of the found run gets IconIndex * 100 + part, counting from the highest index,
        /// so icon 7 of length 3 gives 701, 702, 703; win cells in the run receive the same encoded
        /// id.
        /// </summary>
        private void MapLongIcons(int reelIndex, List<KeyValuePair<uint, int>> window)
        {
            foreach (var iconDescr in longIcons)
            {
                if (CheckAndCorrect(window, reelIndex, iconDescr))
                {
                    for (var j = 0; j < iconDescr.Length; j++)
                    {
                        _map[reelIndex][window[j].Key] = window[j].Value * 100 + j + 1;
                        if (TryGetWinIcon(reelIndex, window[j].Key, out _) != -1)
                        {
                            winTapes[reelIndex][TryGetWinIcon(reelIndex, window[j].Key, out _)] =
                                window[j].Value * 100 + j + 1;
                        }
                    }

                    break;
                }
            }
        }

        private bool IsLongIcon(int icon)
        {
            for (var i = 0; i < longIcons.Count; i++)
            {
                if (icon == longIcons[i].IconIndex)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans rows from enumerationIndex upward, wrapping through the spun rows, and returns the
        /// first id at this reel that is not a long icon.
        /// </summary>
        private int GetNearestNotLongIcon(int reelIndex, uint enumerationIndex)
        {
            var spinedIndex = 0;

            do
            {
                spinedIndex = (int)(enumerationIndex % spinedReels.Count);
                enumerationIndex++;
            } while (IsLongIcon(spinedReels[spinedIndex][reelIndex]));

            return spinedReels[spinedIndex][reelIndex];
        }

        /// <summary>
        /// Tail and then head are checked for every long icon, and each check can rewrite _map
        /// beside the win window.
        /// </summary>
        protected virtual void CorrectLongWinIcons(int reel)
        {
            for (var winIconCountIndex = 0; winIconCountIndex < longIcons.Count; winIconCountIndex++)
            {
                CheckAndCorrectTailLongWinIcon(reel, longIcons[winIconCountIndex]);
                CheckAndCorrectHeadLongWinIcon(reel, longIcons[winIconCountIndex]);
            }
        }

        /// <summary>
        /// Counts the run of this icon ending at the last line, keeping only the excess when the
        /// run is longer than Length; the missing Length minus run cells are written as the plain
        /// icon at the indices just below the last line's mapped index.
        /// </summary>
        private void CheckAndCorrectHeadLongWinIcon(int reel, IconDescr iconDescr)
        {
            var iconLength = 0;
            for (var i = lineCount - 1; i >= 0; i--)
            {
                if (winTapes[reel][i] != iconDescr.IconIndex)
                {
                    break;
                }

                iconLength++;
            }

            if (iconLength > iconDescr.Length)
            {
                iconLength -= iconDescr.Length;
            }

            if (iconLength > 0)
            {
                var tmp = mappedWinIndex[reel][lineCount - 1];
                var nativeLongIconCorrectionIndex = 0;
                for (uint i = 0; i < iconDescr.Length - iconLength; i++)
                {
                    if (_map[reel].ContainsKey(tmp - i - 1))
                    {
                        for (var iconDescrIndex = 0; iconDescrIndex < longIcons.Count; iconDescrIndex++)
                        {
                            // If one of those indices held the first part of another long icon,
                            // that icon's remaining cells further on are reset to plain icons;
                            // e.g. Length 3, run 1, and a length-4 icon starting at the first
                            // overwritten index give 4 - 2 = 2 cells to reset.
                            if (_map[reel][tmp - i - 1] == longIcons[iconDescrIndex].IconIndex * 100 + 1)
                            {
                                nativeLongIconCorrectionIndex = longIcons[iconDescrIndex].Length -
                                                                (iconDescr.Length - iconLength - (int)i);
                                break;
                            }
                        }
                    }

                    _map[reel][tmp - i - 1] = iconDescr.IconIndex;
                }

                if (nativeLongIconCorrectionIndex > 0)
                {
                    for (uint i = 0; i < nativeLongIconCorrectionIndex; i++)
                    {
                        _map[reel][tmp - (uint)(iconDescr.Length - iconLength) - i - 1] =
                            GetNearestNotLongIcon(reel, tmp + i);
                    }
                }
            }
        }

        private void CheckAndCorrectTailLongWinIcon(int reel, IconDescr iconDescr)
        {
            var iconLength = 0;
            for (var i = 0; i < lineCount; i++)
            {
                if (winTapes[reel][i] != iconDescr.IconIndex)
                {
                    break;
                }

                iconLength++;
            }

            if (iconLength > iconDescr.Length)
            {
                iconLength -= iconDescr.Length;
            }

            if (iconLength > 0)
            {
                var tmp = mappedWinIndex[reel][0];
                for (uint i = 0; i < iconDescr.Length - iconLength; i++)
                {
                    _map[reel][tmp + i + 1] = iconDescr.IconIndex;
                }
            }
        }
    }
}

/*
 * Tracks which symbol id a reel display shows at each enumeration position, and merges runs of
 * equal ids into multi-cell symbols. SetSpinedReels stores the spun strip twice and collapses full
 * blocks of matching cells in one copy, while SetInitialReels and SetWinTapes fill per-reel win
 * tapes. SetMappedWinIndex records the enumeration id of each line; once a reel group's stop reel
 * has every line recorded, it caches base ids and lets MapWinSymbols collapse that group's win
 * tapes and build top and bottom corrections for symbols cut off at the display edge. GetNext then
 * looks up ids in win tapes first, then top corrections, then the collapsed strip. Win mapping
 * dereferences both system properties, so they must be assigned before it runs.
 */
using ReelsEngine.Systems;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ReelsEngine
{
    public class SymbolEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
    {
        private readonly int _reelCount;
        private readonly int _lineCount;
        /// <summary>
        /// Symbol variants keyed by Symbol.Index, each array sorted with SymbolComparer; lookups
        /// take the first matching variant, so that sort order decides which variant wins.
        /// </summary>
        private readonly IDictionary<int, Symbol[]> _symbols;
        private readonly List<Symbol> _syperSymbols;
        /// <summary>
        /// Reel groups: each entry lists the reel indices that one multi-reel symbol may span; the
        /// three arrays below hold each group's minimum, maximum and last-listed reel.
        /// </summary>
        private readonly int _symbolReelsCount;
        private readonly int[] _firstSymbolReel;
        private readonly int[] _lastSymbolReel;
        /// <summary>
        /// The last element of the group's list, not its maximum; SetMappedWinIndex triggers
        /// mapping for a group only when this reel reports its lines.
        /// </summary>
        private readonly int[] _stopSymbolsReel;
        private readonly int[][] _symbolReels;
        /// <summary>
        /// Uncollapsed copy of the spun strip, used by the correction passes to compare
        /// neighbouring raw ids.
        /// </summary>
        private int[][] _originalReels;
        /// <summary>
        /// Separate copy that MapFullSymbols collapses in place; GetNext falls back to it.
        /// </summary>
        private int[][] _spinedReels;
        private readonly int[][] _winTapes;
        /// <summary>
        /// Enumeration id recorded for each reel and line; uint.MaxValue marks an unrecorded cell.
        /// </summary>
        private readonly uint[][] _mappedWinIndex;
        /// <summary>
        /// Per-reel bitmask of lines recorded since the group was last mapped; compared with
        /// _allLinesMask, which has one bit per line (3 lines gives 0b111).
        /// </summary>
        private readonly int[] _mappedLinesMask;
        private readonly int _allLinesMask;
        /// <summary>
        /// Per-reel base enumeration id from which win, top-correction and bottom-correction ids
        /// are counted.
        /// </summary>
        private readonly uint[] _enumerationCache;
        private readonly int[][] _topCorrectionTapes;
        private readonly uint[][] _mappedTopCorrectionIndex;
        private readonly uint[][] _mappedBottomCorrectionIndex;
        private const int NonDrawableIconId = -1;
        protected readonly Func<int, int> _correctFunction;

        public SymbolPlacementSystem SymbolPlacementSystem { get; set; }
        public EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }
        public int[][] OriginalReels => _originalReels;
        public int ReelCount => _reelCount;
        public int LineCount => _lineCount;
        public int[][] WinTapes => _winTapes;

        protected uint[] EnumerationCache => _enumerationCache;
        protected uint[][] MappedBottomCorrectionIndex => _mappedBottomCorrectionIndex;
        protected uint[][] MappedTopCorrectionIndex => _mappedTopCorrectionIndex;
        protected uint[][] MappedWinIndex => _mappedWinIndex;
        protected int[][] TopCorrectionTapes => _topCorrectionTapes;
        protected int[][] SpinedReels => _spinedReels;

        public SymbolEnumerator(int reelCount, int lineCount, List<Symbol> symbols, Func<int, int> correctFunction, int[][] symbolReels = null)
        {
            _reelCount = reelCount;
            _lineCount = lineCount;
            _syperSymbols = symbols;

            // Groups symbols by Index so that every variant sharing a base id can be searched in
            // one lookup.
            var symbolDictionary = new Dictionary<int, List<Symbol>>();

            foreach (var symbol in symbols.ToArray())
            {
                if (!symbolDictionary.TryGetValue(symbol.Index, out var symbolList))
                {
                    symbolList = new List<Symbol>();
                    symbolDictionary[symbol.Index] = symbolList;
                }

                symbolList.Add(symbol);
            }

            var symbolComparer = new SymbolComparer();
            _symbols = new Dictionary<int, Symbol[]>(symbolDictionary.Count);
            foreach (var symbolPair in symbolDictionary)
            {
                symbolPair.Value.Sort(symbolComparer);
                _symbols[symbolPair.Key] = symbolPair.Value.ToArray();
            }
            _correctFunction = correctFunction;

            // With no groups given, each reel becomes its own one-reel group, so symbols can never
            // span reels.
            if (symbolReels == null)
            {
                symbolReels = new int[_reelCount][];

                for (int i = 0; i < reelCount; i++) symbolReels[i] = new[] { i };
            }

            _symbolReelsCount = symbolReels.Length;
            _firstSymbolReel = new int[symbolReels.Length];
            _lastSymbolReel = new int[symbolReels.Length];
            _stopSymbolsReel = new int[symbolReels.Length];
            for (int i = 0; i < symbolReels.Length; i++)
            {
                _firstSymbolReel[i] = symbolReels[i].Min();
                _lastSymbolReel[i] = symbolReels[i].Max();
                _stopSymbolsReel[i] = symbolReels[i].Last();
            }
            _symbolReels = symbolReels;

            _enumerationCache = new uint[_reelCount];
            _winTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
            _mappedWinIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedLinesMask = new int[_reelCount];
            // Shifts use int, so this mask only covers line counts below 32.
            for (int i = 0; i < _lineCount; i++) _allLinesMask |= 1 << i;

            _topCorrectionTapes = CreateArray(reelCount, lineCount, NonDrawableIconId);
            _mappedTopCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            _mappedBottomCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
        }

        public virtual void SetInitialReels(List<List<int>> initialReels)
        {
            // Input whose outer count differs from the reel count is treated as line-major and
            // transposed to reel-major.
            if (initialReels.Count != _winTapes.Length) initialReels = ToReelLine(initialReels);

            for (int i = 0; i < _reelCount; i++)
            {
                for (int j = 0; j < _lineCount; j++)
                {
                    _winTapes[i][j] = initialReels[i][j];
                }
            }
        }

        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            if (spinedReels.Count != _winTapes.Length) spinedReels = ToReelLine(spinedReels);

            // Two distinct copies are made so that collapsing _spinedReels leaves _originalReels
            // raw.
            _spinedReels = ToArray(spinedReels);
            _originalReels = ToArray(spinedReels);
            MapFullSymbols(_spinedReels);
        }

        public virtual int GetNext(int reelIndex, uint enumerationIndex)
        {
            // Array.FindIndex returns -1 when nothing matches, which equals NonDrawableIconId, so
            // that constant doubles as the not-found test.
            var index = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);

            if (index != NonDrawableIconId) return _winTapes[reelIndex][index];

            index = Array.FindIndex(_mappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);
            if (index != NonDrawableIconId) return _topCorrectionTapes[reelIndex][index];

            // Wraps the id around the strip: with a strip of 20 ids, enumeration index 45 reads
            // position 5.
            index = (int)(enumerationIndex % _spinedReels[reelIndex].Length);
            return _spinedReels[reelIndex][index];
        }

        public int GetInitial(int reelIndex, uint enumerationIndex) => GetNext(reelIndex, enumerationIndex);

        public virtual void SetWinTapes(int reel, IEnumerable<int> tapes) => _winTapes[reel] = tapes.ToArray();
        public void SetWinIndex(int reel, int line, int winIndex) => _winTapes[reel][line] = winIndex;

        public virtual void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            _mappedWinIndex[reel][line] = enumerationId;

            for (int i = 0; i < _symbolReelsCount; i++)
            {
                // The bit is set whether or not this reel is a stop reel, so lines reported for
                // non-stop reels accumulate until their group is mapped.
                _mappedLinesMask[reel] |= 1 << line;

                if (reel != _stopSymbolsReel[i]) continue;

                // Only the first group whose stop reel matches is examined; if some line is still
                // unreported, mapping waits.
                if ((_mappedLinesMask[reel] & _allLinesMask) != _allLinesMask) break;

                // Clears the masks of every reel in the group so the next round of reports starts
                // empty.
                foreach (var symRel in _symbolReels[i]) _mappedLinesMask[symRel] = 0;

                foreach (var symRel in _symbolReels[i]) _enumerationCache[symRel] = (uint)(enumerationId - (_lineCount - line));

                MapWinSymbols(i);

                break;
            }
        }

        /// <summary>
        /// Scans the group's win tapes row by row and collapses runs into complex symbols. A fully
        /// visible symbol gets its ComplexIndex in its top-left cell. One cut off at the top is
        /// moved into the top correction tapes, and one cut off at the bottom gets its hidden rows
        /// marked non-drawable. Two passes then check neighbouring raw strip ids around the window.
        /// </summary>
        protected virtual void MapWinSymbols(int symbolReels)
        {
            int firstSymblolReel = _firstSymbolReel[symbolReels];
            int lastSymbolReel = _lastSymbolReel[symbolReels];

            int upElevationMax = 0;
            int downElevationMax = 0;

            for (int line = 0; line < _lineCount; line++)
            {
                for (int reel = firstSymblolReel; reel <= lastSymbolReel; reel++)
                {
                    var symbolIndex = _winTapes[reel][line];
                    if (symbolIndex == NonDrawableIconId) continue;
                    if (!_symbols.TryGetValue(symbolIndex, out var waitingSymbols)) continue;
                    if (waitingSymbols == null) continue;

                    // Width counts equal ids rightward on this line, stopping at the group's last
                    // reel; the variant chosen must have exactly this width.
                    int width = 1;

                    while (reel + width <= lastSymbolReel && _winTapes[reel][line] == _winTapes[reel + width][line])
                        width++;

                    var symbol = waitingSymbols.FirstOrDefault(s => s.Width == width);
                    if (symbol == null) continue;

                    int heightIndex = 0;

                    // Clears the block row by row while the cell below in the left column still
                    // holds the symbol's base id; heightIndex ends as the number of visible rows.
                    do
                    {
                        for (int i = reel; i < reel + width; i++)
                            _winTapes[i][line + heightIndex] = NonDrawableIconId;

                        heightIndex++;
                    }
                    while (line + heightIndex < _lineCount && _winTapes[reel][line + heightIndex] == symbol.Index);

                    // Rows missing from view: a 3-high symbol showing 1 row gives delta 2, while
                    // one showing more rows than its height gives a negative delta.
                    int delta = symbol.Height - heightIndex;

                    if (delta <= 0)
                    {
                        _winTapes[reel][line] = symbol.ComplexIndex;
                        MapCache(reel, line, symbol);

                        for (int i = delta; i < 0; i++)
                        {
                            for (int widthIndex = reel; widthIndex < reel + width; widthIndex++)
                            {
                                _winTapes[widthIndex][line + heightIndex + i] = symbol.Index;
                            }
                        }

                        continue;
                    }

                    // A shortfall on the first line means the symbol extends above the window; its
                    // hidden rows are placed in the top correction tapes.
                    if (line == 0)
                    {
                        upElevationMax = Math.Max(upElevationMax, delta);

                        Fill(_topCorrectionTapes, reel, 0, delta, symbol.Width, NonDrawableIconId);

                        // The complex id goes in the lowest hidden row, delta - 1, with the rows
                        // above it left non-drawable.
                        _topCorrectionTapes[reel][delta - 1] = symbol.ComplexIndex;

                        for (int i = reel; i < reel + width; i++)
                        {
                            for (int j = 0; j < delta; j++)
                            {
                                // Top-correction ids lie past the window: with base 99 and 3
                                // lines, hidden row 0 maps to 103.
                                var complexIndex = (uint)(_enumerationCache[i] + (j + 1) + _lineCount);
                                _mappedTopCorrectionIndex[i][j] = complexIndex;
                            }
                        }

                        // The cache anchor sits above the window at a negative line, so the
                        // symbol's covered cells end at the visible rows.
                        MapCache(reel, -delta, symbol);
                    }
                    else
                    {
                        // Otherwise the symbol extends below the window: it is anchored at its
                        // visible top row, and its hidden rows, counted down from the base id, are
                        // marked non-drawable.
                        downElevationMax = Math.Max(downElevationMax, delta);
                        _winTapes[reel][line] = symbol.ComplexIndex;

                        for (int i = reel; i < reel + width; i++)
                        {
                            for (int j = 0; j < delta; j++)
                            {
                                var complexIndex = (uint)(_enumerationCache[i] - j);
                                _mappedBottomCorrectionIndex[i][j] = complexIndex;
                                SymbolPlacementSystem.SetDrawableId(NonDrawableIconId, i, complexIndex);
                            }
                        }

                        MapCache(reel, line, symbol);
                    }
                }
            }

            // Checks rows above the window: wherever the raw strip holds the same multi-cell base
            // id at an id and the id just before it, a top correction from _correctFunction is
            // inserted, unless that id was already mapped above.
            for (int line = 0; line < _lineCount; line++)
            {
                bool hasSymbols = false;

                for (int i = firstSymblolReel; i <= lastSymbolReel; i++)
                {
                    var id = (uint)(_enumerationCache[i] + (line + 1) + _lineCount);

                    if (_mappedTopCorrectionIndex[i][line] == id) continue;

                    var complexIdIndex = (int)((id - 1) % _originalReels[i].Length);
                    var complexId = _originalReels[i][complexIdIndex];

                    var targetIndex = (int)(id % _originalReels[i].Length);
                    var targetId = _originalReels[i][targetIndex];

                    if (complexId != targetId) continue;

                    if (!_symbols.ContainsKey(targetId)) continue;

                    _topCorrectionTapes[i][line] = _correctFunction(i);
                    _mappedTopCorrectionIndex[i][line] = id;
                    hasSymbols = true;
                }

                // The scan stops at the first row with no hits, but not before it has passed every
                // row a cut-off symbol needed.
                if (line >= upElevationMax && !hasSymbols) break;
            }

            // The mirror pass below the window compares each id with the one after it and sends
            // matches straight to the placement system instead of to a tape.
            for (int line = 0; line < _lineCount; line++)
            {
                bool hasSymbols = false;

                for (int i = firstSymblolReel; i <= lastSymbolReel; i++)
                {
                    var id = (uint)(_enumerationCache[i] - line);

                    if (_mappedBottomCorrectionIndex[i][line] == id) continue;

                    var complexIdIndex = (int)((id + 1) % _originalReels[i].Length);
                    var complexId = _originalReels[i][complexIdIndex];

                    var targetIndex = (int)(id % _originalReels[i].Length);
                    var targetId = _originalReels[i][targetIndex];

                    if (complexId != targetId) continue;
                    if (!_symbols.ContainsKey(targetId)) continue;

                    var complexDrawableId = _correctFunction(i);
                    SymbolPlacementSystem.SetDrawableId(complexDrawableId, i, id);
                    hasSymbols = true;
                }

                if (line >= downElevationMax && !hasSymbols) break;
            }
        }

        /// <summary>
        /// Passes the anchor cell together with each of the Width × Height cells it covers to the
        /// cache mapping system, one call per cell.
        /// </summary>
        private void MapCache(int reelIndex, int lineIndex, Symbol symbol)
        {
            for (int i = 0; i < symbol.Width; i++)
            {
                for (int j = 0; j < symbol.Height; j++)
                {
                    EntityCacheMappingSystem.Map(reelIndex, lineIndex, reelIndex + i, lineIndex + j);
                }
            }
        }

        /// <summary>
        /// Collapses the spun strip in place: at each cell, the first variant whose whole block
        /// matches is replaced by non-drawable cells, with its ComplexIndex in the block's
        /// bottom-left cell. Cleared cells no longer hold the base id, so the same block is not
        /// matched again.
        /// </summary>
        private void MapFullSymbols(int[][] reelLines)
        {
            for (int i = 0; i < _symbolReelsCount; i++)
            {
                int firstSymblolReel = _firstSymbolReel[i];
                int lastSymbolReel = _lastSymbolReel[i];

                for (int reel = firstSymblolReel; reel <= lastSymbolReel; reel++)
                {
                    for (int lineIndex = 0; lineIndex < reelLines[reel].Length; lineIndex++)
                    {
                        _symbols.TryGetValue(reelLines[reel][lineIndex], out var symbols);
                        if (symbols == null) continue;

                        foreach (var symbol in symbols)
                        {
                            if (!Applicable(symbol, i, reelLines, reel, lineIndex)) continue;

                            Fill(reelLines, reel, lineIndex, symbol.Height, symbol.Width, NonDrawableIconId);

                            reelLines[reel][lineIndex + symbol.Height - 1] = symbol.ComplexIndex;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A variant applies only if its block fits inside the group's last reel and the strip
        /// length, and every covered cell holds its base id.
        /// </summary>
        private bool Applicable(Symbol symbol, int symbolReels, int[][] reelLines, int reelIndex, int lineIndex)
        {
            var maxWidthIndex = reelIndex + symbol.Width - 1;
            if (maxWidthIndex > _lastSymbolReel[symbolReels]) return false;

            var maxHeightIndex = lineIndex + symbol.Height - 1;
            // Height is checked against the starting reel's length only.
            if (maxHeightIndex >= reelLines[reelIndex].Length) return false;

            for (int widthIndex = reelIndex; widthIndex <= maxWidthIndex; widthIndex++)
            {
                for (int heightIndex = lineIndex; heightIndex <= maxHeightIndex; heightIndex++)
                {
                    if (reelLines[widthIndex][heightIndex] != symbol.Index) return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets every cell in the half-open rectangle of reels [reelIndex, reelIndex + width) and
        /// lines [lineIndex, lineIndex + height).
        /// </summary>
        private void Fill(int[][] reels, int reelIndex, int lineIndex, int height, int width, int value)
        {
            int maxHeight = lineIndex + height;
            int maxWidth = reelIndex + width;

            for (int i = reelIndex; i < maxWidth; i++)
            {
                for (int j = lineIndex; j < maxHeight; j++)
                {
                    reels[i][j] = value;
                }
            }
        }

        /// <summary>
        /// Transposes a jagged list: 3 lists of 5 become 5 lists of 3. The first inner list sets
        /// the output count, so the input must be non-empty and rectangular.
        /// </summary>
        protected static List<List<int>> ToReelLine(List<List<int>> lineReel)
        {
            var result = new List<List<int>>(lineReel[0].Count);

            for (int i = 0; i < lineReel[0].Count; i++)
            {
                var r = new List<int>(lineReel.Count);

                for (int j = 0; j < lineReel.Count; j++)
                {
                    r.Add(lineReel[j][i]);
                }

                result.Add(r);
            }

            return result;
        }

        /// <summary>
        /// Copies each inner list into a fresh array, so later edits to the result leave the input
        /// lists unchanged.
        /// </summary>
        private static int[][] ToArray(List<List<int>> reelLines)
        {
            var result = new int[reelLines.Count][];

            for (int i = 0; i < reelLines.Count; i++) result[i] = reelLines[i].ToArray();

            return result;
        }

        /// <summary>
        /// Builds a reelCount by lineCount jagged array with every cell set to defaultValue.
        /// </summary>
        private static T[][] CreateArray<T>(int reelCount, int lineCount, T defaultValue)
        {
            var result = new T[reelCount][];

            for (int i = 0; i < reelCount; i++)
            {
                result[i] = new T[lineCount];

                for (int j = 0; j < lineCount; j++) result[i][j] = defaultValue;
            }

            return result;
        }
    }
}

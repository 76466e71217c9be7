/*
 * Supplies per-reel icon ids to a reels engine and replaces runs of a repeated id with a single
 * multi-cell symbol drawn from one anchor cell. Symbol variants are grouped by their Index, and
 * each reel group (by default all reels) is scanned on its own. SetInitialReels and SetSpinedReels
 * collapse complete blocks in copies of the reel data. GetNext records the last requested
 * enumeration index per reel and answers from win cells first, then top-correction cells, then the
 * spun reels. When SetWinTapes receives a group's stop reel, MapWinSymbols lays symbols over the
 * win grid, moves symbols cut by an edge into rows beyond the window using the recorded indices,
 * and reports placements to the two injected systems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.Systems;

namespace TelmeRia.Core.Icons
{
    public class BigIconEnumerator : IIconEnumerator, ISymbolPlacementSystemAware, IEntityCacheSystemAware
    {
        private readonly int _reelCount;
        private readonly int _lineCount;

        //specified symbols
        private readonly IDictionary<int, Symbol[]> _symbols;

        //fill-symbols reels
        private readonly int _symbolReelsCount;
        /// <summary>
        /// For each reel group, the lowest and highest listed reel bound the columns that
        /// MapFullSymbols and MapWinSymbols scan, and the last listed reel is the one whose
        /// SetWinTapes call starts MapWinSymbols.
        /// </summary>
        private readonly int[] _firstSymbolReel;
        private readonly int[] _lastSymbolReel;
        private readonly int[] _stopSymbolsReel;

        //initial reels
        private int[][] _initialReels;
        //original reels
        private int[][] _originalReels;
        //spined reels
        private int[][] _spinedReels;
        //correction reels
        private int[][] _correctionReels;
        //win icons
        private readonly int[][] _winTapes;
        //mapped win index
        private readonly uint[][] _mappedWinIndex;
        //last enumeration index per reel
        private readonly uint[] _enumerationCache;
        //icons for adding at first line
        private readonly int[][] _topCorrectionTapes;
        /// <summary>
        /// Per reel and per extra row above the window, the enumeration index at which GetNext
        /// answers from _topCorrectionTapes; uint.MaxValue marks a slot not yet assigned.
        /// </summary>
        private readonly uint[][] _mappedTopCorrectionIndex;
        //icons for adding at last line
        private readonly uint[][] _mappedBottomCorrectionIndex;

        /// <summary>
        /// Marks a cell that draws nothing because a multi-cell symbol anchored elsewhere covers
        /// it, and is also the starting value of the win and top-correction tapes.
        /// </summary>
        private const int NonDrawableIconId = -1;

        /// <summary>
        /// Both systems are dereferenced in MapWinSymbols without a null check, so they must be
        /// assigned before a stop reel's win tape is set.
        /// </summary>
        public ReelsEngine.Systems.SymbolPlacementSystem SymbolPlacementSystem { get; set; }
        public ReelsEngine.Systems.EntityCacheMappingSystem EntityCacheMappingSystem { get; set; }

        /// <summary>
        /// Each row of symbolReels lists one reel group; when correctionReels is null,
        /// SetInitialReels supplies a copy of the initial reels instead.
        /// </summary>
        public BigIconEnumerator(
            int reelCount, int lineCount,
            IEnumerable<Symbol> symbols,
            List<List<int>> correctionReels,
            int[][] symbolReels = null)
        {
            _reelCount = reelCount;
            _lineCount = lineCount;
            _correctionReels = ToArray(correctionReels);

            //Collection<Symbol> -> IDictionary<int, Symbol[]>
            var tmp = new Dictionary<int, List<Symbol>>();
            // Groups every variant under its Index, the id that appears repeated on the reels, so
            // one id can stand for symbols of several sizes.
            foreach (var symbol in symbols.ToArray())
            {
                List<Symbol> list;
                if (!tmp.TryGetValue(symbol.Index, out list))
                {
                    list = new List<Symbol>();
                    tmp[symbol.Index] = list;
                }
                list.Add(symbol);
            }

            // Both symbol-placing passes take the first fitting variant in this sorted order, so
            // SymbolComparer decides which size wins when several fit.
            var comparer = new SymbolComparer();
            _symbols = new Dictionary<int, Symbol[]>(tmp.Count);

            foreach (var entry in tmp)
            {
                entry.Value.Sort(comparer);
                _symbols[entry.Key] = entry.Value.ToArray();
            }

            if (symbolReels == null)
            {
                // Without explicit groups, all reels form one group whose last listed reel, and so
                // its stop reel, is reelCount - 1.
                symbolReels = new int[1][];
                symbolReels[0] = new int[_reelCount];
                for (var i = 0; i < reelCount; i++)
                {
                    symbolReels[0][i] = i; //0,1,2,...,reelCount - 1
                }
            }

            _symbolReelsCount = symbolReels.Length;
            _firstSymbolReel = new int[symbolReels.Length];
            _lastSymbolReel = new int[symbolReels.Length];
            _stopSymbolsReel = new int[symbolReels.Length];
            for (var i = 0; i < symbolReels.Length; i++)
            {
                // Min and Max bound the scan range while Last picks the stop reel, so a group
                // listed as {2, 0, 1} scans reels 0 to 2 and is mapped when reel 1's win tape
                // arrives; an empty row makes Min throw.
                _firstSymbolReel[i] = symbolReels[i].Min();
                _lastSymbolReel[i] = symbolReels[i].Max();
                _stopSymbolsReel[i] = symbolReels[i].Last();
            }

            //win
            _winTapes = CreateArray(lineCount, reelCount, NonDrawableIconId);
            // Win and top-correction tapes are indexed [line][reel] because CreateArray's first
            // argument is the outer size, while the mapped index tables are [reel][line].
            _mappedWinIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
            // Holds the last enumeration index GetNext saw for each reel, starting at zero;
            // MapWinSymbols uses it as the base when numbering rows outside the window.
            _enumerationCache = new uint[_reelCount];

            //top
            _topCorrectionTapes = CreateArray(lineCount, reelCount, NonDrawableIconId);
            _mappedTopCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);

            //bottom
            _mappedBottomCorrectionIndex = CreateArray(reelCount, lineCount, uint.MaxValue);
        }

        public void SetInitialReels(List<List<int>> initialReels)
        {
            _initialReels = ToArray(initialReels);
            // Only a null correctionReels argument is replaced here, and this copy stays
            // uncollapsed because MapFullSymbols rewrites only _initialReels.
            if (_correctionReels == null)
            {
                _correctionReels = ToArray(initialReels);
            }

            // Collapses complete symbol blocks in place, so GetInitial returns ComplexIndex or
            // NonDrawableIconId for their cells.
            MapFullSymbols(_initialReels);
        }

        public void SetSpinedReels(List<List<int>> spinedReels)
        {
            _spinedReels = ToArray(spinedReels);
            // A second uncollapsed copy lets the correction passes in MapWinSymbols test the raw
            // id at rows whose collapsed cells were overwritten.
            _originalReels = ToArray(spinedReels);
            MapFullSymbols(_spinedReels);
        }

        public int GetNext(int reelIndex, uint enumerationIndex)
        {
            // Recorded before any lookup, so every call, including ones answered from win or
            // correction tapes, updates the base index MapWinSymbols reads.
            _enumerationCache[reelIndex] = enumerationIndex;

            // The position found among the reel's mapped indices is the line, which then selects
            // the row of _winTapes.
            var mappedWinIndex = Array.FindIndex(_mappedWinIndex[reelIndex], arg => arg == enumerationIndex);
            if (mappedWinIndex != -1)
            {
                return _winTapes[mappedWinIndex][reelIndex];
            }

            var mappedTopCorrectionIndex = Array.FindIndex(_mappedTopCorrectionIndex[reelIndex], arg => arg == enumerationIndex);
            if (mappedTopCorrectionIndex != -1)
            {
                return _topCorrectionTapes[mappedTopCorrectionIndex][reelIndex];
            }

            //spined reels
            var spinedIndex = (int)(enumerationIndex % _spinedReels.Length);
            // Rows repeat with the enumeration index: with 20 rows, index 45 reads row 5.
            return _spinedReels[spinedIndex][reelIndex];
        }

        /// <summary>
        /// Reads only the collapsed initial reels and, unlike GetNext, leaves _enumerationCache
        /// untouched.
        /// </summary>
        public int GetInitial(int reelIndex, uint enumerationIndex)
        {
            //initial reels
            var initialIndex = (int)enumerationIndex % _initialReels.Length;
            return _initialReels[initialIndex][reelIndex];
        }

        /// <summary>
        /// The sequence must hold at least _lineCount ids, one per line from the top.
        /// </summary>
        public void SetWinTapes(int reel, IEnumerable<int> tapes)
        {
            var array = tapes.ToArray();

            for (var line = 0; line < _lineCount; line++)
            {
                _winTapes[line][reel] = array[line];
            }

            // Setting a group's stop reel triggers mapping for that group alone, so its other
            // reels' tapes and their GetNext indices must already be in place; break stops at the
            // first group that lists the reel last.
            for (var i = 0; i < _symbolReelsCount; i++)
            {
                if (reel == _stopSymbolsReel[i])
                {
                    MapWinSymbols(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Writes one cell without triggering MapWinSymbols.
        /// </summary>
        public void SetWinIndex(int reel, int line, int winIndex)
        {
            _winTapes[line][reel] = winIndex;
        }

        /// <summary>
        /// Links a win line to the enumeration index at which GetNext returns that cell; lines
        /// never set keep uint.MaxValue.
        /// </summary>
        public void SetMappedWinIndex(int reel, int line, uint enumerationId)
        {
            _mappedWinIndex[reel][line] = enumerationId;
        }

        /// <summary>
        /// Rewrites one group's win grid in reading order, turning each run of a repeated id into
        /// one symbol whose anchor cell gets ComplexIndex and whose other cells get
        /// NonDrawableIconId. Symbols cut by the top edge move into _topCorrectionTapes, and those
        /// cut by the bottom edge hide their cells below the window through SymbolPlacementSystem;
        /// two passes then fill the remaining rows beyond both edges.
        /// </summary>
        private void MapWinSymbols(int symbolReels)
        {
            var firstSymbolReel = _firstSymbolReel[symbolReels];
            var lastSymbolReel = _lastSymbolReel[symbolReels];

            // The largest number of rows any symbol needed beyond each edge; the correction passes
            // below do not stop before reaching it.
            var topCorrectionCount = 0;
            var bottomCorrectionCount = 0;

            for (var line = 0; line < _lineCount; line++)
            {
                for (var reel = firstSymbolReel; reel <= lastSymbolReel; reel++)
                {
                    // Cells already cleared by a symbol found earlier in this pass are skipped.
                    if (_winTapes[line][reel] == NonDrawableIconId)
                    {
                        continue;
                    }

                    Symbol[] symbols;
                    // Ids with no multi-cell variant stay as they are.
                    _symbols.TryGetValue(_winTapes[line][reel], out symbols);

                    if (symbols == null)
                    {
                        continue;
                    }

                    // Width is the run of the same id to the right within the group, e.g. id 5 on
                    // reels 1 to 3 gives width 3.
                    var symbolWidth = 1;
                    while (reel + symbolWidth <= lastSymbolReel && _winTapes[line][reel] == _winTapes[line][reel + symbolWidth])
                    {
                        symbolWidth++;
                    }

                    // If no variant has exactly this width, the run is left unchanged.
                    var symbol = symbols.FirstOrDefault(s => s.Width == symbolWidth);
                    if (symbol == null)
                    {
                        continue;
                    }

                    //calculate symbol height
                    var symbolHeight = 0;
                    // Clears the run row by row downward while its first column keeps the symbol's
                    // id, counting the visible height; the current row is cleared even when it is
                    // the only one.
                    do
                    {
                        for (var offsetWidth = reel; offsetWidth < reel + symbolWidth; offsetWidth++)
                        {
                            _winTapes[line + symbolHeight][offsetWidth] = NonDrawableIconId;
                        }

                        symbolHeight++;
                    }
                    while (line + symbolHeight < _lineCount && _winTapes[line + symbolHeight][reel] == symbol.Index);

                    // Rows of the symbol missing from the window: positive when the symbol is cut
                    // off, zero when it fits, negative when the run is taller than one symbol.
                    var correction = symbol.Height - symbolHeight;

                    // The whole symbol is visible, so its top-left cell becomes the anchor.
                    if (correction <= 0)
                    {
                        _winTapes[line][reel] = symbol.ComplexIndex;
                        MapCache(reel, line, symbol);

                        //resolve overlap
                        for (var offsetHeight = correction; offsetHeight < 0; offsetHeight++)
                        {
                            // Surplus rows get the plain id back so the scan meets them again as a
                            // new run; e.g. Height 2 over a 3-row run gives correction -1, so row
                            // line + 2 regains the id and later starts a cut-off symbol of its
                            // own.
                            for (var offsetWidth = reel; offsetWidth < reel + symbolWidth; offsetWidth++)
                            {
                                _winTapes[line + symbolHeight + offsetHeight][offsetWidth] = symbol.Index;
                            }
                        }
                    }
                    else
                    {
                        // A cut-off run that starts on the first line is treated as extending
                        // above the window.
                        if (line == 0)
                        {
                            topCorrectionCount = Math.Max(topCorrectionCount, correction);

                            // The anchor sits in the left column of the lowest extra row above the
                            // window, the other extra cells are blanked, and the visible rows stay
                            // NonDrawableIconId from the clearing loop.
                            Fill(_topCorrectionTapes, 0, reel, correction, symbol.Width, NonDrawableIconId);
                            _topCorrectionTapes[correction - 1][reel] = symbol.ComplexIndex;

                            for (var offsetWidth = reel; offsetWidth < reel + symbolWidth; offsetWidth++)
                            {
                                for (var offsetHeight = 0; offsetHeight < correction; offsetHeight++)
                                {
                                    // Extra rows above are numbered past the window from the
                                    // reel's cached index: with _lineCount 3, cache 10 and
                                    // correction 2, they get 14 and 15.
                                    var enumerationIndex = _enumerationCache[offsetWidth] + (uint)offsetHeight + 1 + (uint)_lineCount;
                                    _mappedTopCorrectionIndex[offsetWidth][offsetHeight] = enumerationIndex;
                                }
                            }

                            //empty space on first line
                            MapCache(reel, -correction, symbol);
                        }
                        else
                        {
                            // A cut-off run on any later line is treated as extending below the
                            // window, and its visible top-left cell keeps the anchor.
                            bottomCorrectionCount = Math.Max(bottomCorrectionCount, correction);

                            _winTapes[line][reel] = symbol.ComplexIndex;
                            for (var offsetWidth = reel; offsetWidth < reel + symbolWidth; offsetWidth++)
                            {
                                for (var offsetHeight = 0; offsetHeight < correction; offsetHeight++)
                                {
                                    // Rows below count down from the cached index itself, e.g.
                                    // cache 10 and correction 2 give 10 and 9, and each is told to
                                    // draw nothing.
                                    var enumerationIndex = _enumerationCache[offsetWidth] - (uint)offsetHeight;
                                    _mappedBottomCorrectionIndex[offsetWidth][offsetHeight] = enumerationIndex;
                                    SymbolPlacementSystem.SetDrawableId(NonDrawableIconId, offsetWidth, enumerationIndex);
                                }
                            }

                            // The mapped footprint reaches past the last line by the missing rows.
                            MapCache(reel, line, symbol);
                        }
                    }
                }
            }

            //correct correction columns
            for (var offsetHeight = 0; offsetHeight < _lineCount; offsetHeight++)
            {
                // Set when any column of this extra row needed a correction id.
                var counter = false;
                for (var offsetWidth = firstSymbolReel; offsetWidth <= lastSymbolReel; offsetWidth++)
                {
                    // Uses the same numbering as the top rows mapped above, and indices already
                    // claimed by a cut-off symbol are left alone.
                    var enumerationIndex = _enumerationCache[offsetWidth] + (uint)(offsetHeight + 1) + (uint)_lineCount;

                    if (_mappedTopCorrectionIndex[offsetWidth][offsetHeight] == enumerationIndex)
                    {
                        continue;
                    }

                    var spinedIndex = (int)(enumerationIndex % _spinedReels.Length);

                    // A row whose raw spun id belongs to a multi-cell symbol would show a
                    // fragment, so it draws from the correction reels instead.
                    var icon = _originalReels[spinedIndex][offsetWidth];
                    if (!_symbols.ContainsKey(icon))
                    {
                        continue;
                    }

                    _topCorrectionTapes[offsetHeight][offsetWidth] = GetCorrectionDrawableId(offsetWidth, enumerationIndex);
                    _mappedTopCorrectionIndex[offsetWidth][offsetHeight] = enumerationIndex;

                    counter = true;
                }

                // Stops at the first row at or beyond topCorrectionCount where no column needed a
                // correction.
                if (offsetHeight >= topCorrectionCount && !counter)
                {
                    break;
                }
            }

            for (var offsetHeight = 0; offsetHeight < _lineCount; offsetHeight++)
            {
                var counter = false;
                for (var offsetWidth = firstSymbolReel; offsetWidth <= lastSymbolReel; offsetWidth++)
                {
                    // Bottom rows use the downward numbering from the cached index; corrections go
                    // straight to SymbolPlacementSystem instead of into a tape.
                    var enumerationIndex = _enumerationCache[offsetWidth] - (uint)offsetHeight;

                    if (_mappedBottomCorrectionIndex[offsetWidth][offsetHeight] == enumerationIndex)
                    {
                        continue;
                    }

                    var spinedIndex = (int)(enumerationIndex % _spinedReels.Length);

                    var icon = _originalReels[spinedIndex][offsetWidth];
                    if (!_symbols.ContainsKey(icon))
                    {
                        continue;
                    }

                    var correctionId = GetCorrectionDrawableId(offsetWidth, enumerationIndex);
                    SymbolPlacementSystem.SetDrawableId(correctionId, offsetWidth, enumerationIndex);

                    counter = true;
                }

                // Same stopping rule as the top pass, measured against bottomCorrectionCount.
                if (offsetHeight >= bottomCorrectionCount && !counter)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Correction reels repeat like the spun reels: with 8 rows, index 19 reads row 3.
        /// </summary>
        private int GetCorrectionDrawableId(int reelIndex, uint enumerationIndex)
        {
            var index = (int)(enumerationIndex % _correctionReels.Length);
            return _correctionReels[index][reelIndex];
        }

        /// <summary>
        /// Reports each cell of the symbol's full footprint, including rows outside the window when
        /// lineIndex is negative or near the bottom, as belonging to the anchor at (reelIndex,
        /// lineIndex).
        /// </summary>
        private void MapCache(int reelIndex, int lineIndex, Symbol symbol)
        {
            for (var i = 0; i < symbol.Width; i++)
            {
                for (var j = 0; j < symbol.Height; j++)
                {
                    EntityCacheMappingSystem.Map(reelIndex, lineIndex, reelIndex + i, lineIndex + j);
                }
            }
        }

        /// <summary>
        /// Scans every row of the given reels, not just _lineCount, and rewrites each complete
        /// block of a repeated id in place: the block is blanked and its bottom-left cell holds
        /// ComplexIndex, so later lookups on blanked cells use NonDrawableIconId instead of the id.
        /// </summary>
        private void MapFullSymbols(int[][] reels)
        {
            for (var symbolReels = 0; symbolReels < _symbolReelsCount; symbolReels++)
            {
                var firstSymbolReel = _firstSymbolReel[symbolReels];
                var lastSymbolReel = _lastSymbolReel[symbolReels];

                for (var lineIndex = 0; lineIndex < reels.Length; lineIndex++)
                {
                    for (var reelIndex = firstSymbolReel; reelIndex <= lastSymbolReel; reelIndex++)
                    {
                        Symbol[] symbols;
                        _symbols.TryGetValue(reels[lineIndex][reelIndex], out symbols);

                        if (symbols == null)
                        {
                            continue;
                        }

                        foreach (var symbol in symbols)
                        {
                            // Variants are tried in sorted order and the first that fits wins; if
                            // none fits, the cell keeps its id.
                            if (!Applicable(symbol, symbolReels, reels, lineIndex, reelIndex))
                            {
                                continue;
                            }

                            Fill(reels, lineIndex, reelIndex, symbol.Height, symbol.Width, NonDrawableIconId);
                            reels[lineIndex + symbol.Height - 1][reelIndex] = symbol.ComplexIndex;

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when the Width by Height block starting at this cell stays within the group's last
        /// reel and the rows of reels and every cell holds symbol.Index; only the right and lower
        /// edges need checking because the block starts at the given cell.
        /// </summary>
        private bool Applicable(Symbol symbol, int symbolReels, int[][] reels, int lineIndex, int reelIndex)
        {
            var reelTo = reelIndex + symbol.Width - 1;
            if (reelTo > _lastSymbolReel[symbolReels])
            {
                return false;
            }

            var lineTo = lineIndex + symbol.Height - 1;
            if (lineTo >= reels.Length)
            {
                return false;
            }

            for (var line = lineIndex; line <= lineTo; line++)
            {
                for (var reel = reelIndex; reel <= reelTo; reel++)
                {
                    if (reels[line][reel] != symbol.Index)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Writes value into rows lineIndex to lineIndex + height - 1 and reels reelIndex to
        /// reelIndex + width - 1 with no bounds checks, so callers keep the block inside the array.
        /// </summary>
        private void Fill(int[][] reels, int lineIndex, int reelIndex, int height, int width, int value)
        {
            var lineTo = lineIndex + height;
            var reelTo = reelIndex + width;

            for (var line = lineIndex; line < lineTo; line++)
            {
                for (var reel = reelIndex; reel < reelTo; reel++)
                {
                    reels[line][reel] = value;
                }
            }
        }

        /// <summary>
        /// Copies into jagged arrays so later in-place edits leave the caller's lists unchanged;
        /// null stays null.
        /// </summary>
        private static int[][] ToArray(List<List<int>> list)
        {
            if (list == null)
            {
                return null;
            }

            var array = new int[list.Count][];
            for (var i = 0; i < list.Count; i++)
            {
                array[i] = new int[list[i].Count];
                for (var j = 0; j < list[i].Count; j++)
                {
                    array[i][j] = list[i][j];
                }
            }

            return array;
        }

        /// <summary>
        /// The first size is the outer dimension whatever the parameter names say, and every cell
        /// starts at defaultValue.
        /// </summary>
        private static T[][] CreateArray<T>(int reelCount, int lineCount, T defaultValue)
        {
            var array = new T[reelCount][];

            for (var i = 0; i < reelCount; i++)
            {
                array[i] = new T[lineCount];

                for (var j = 0; j < lineCount; j++)
                {
                    array[i][j] = defaultValue;
                }
            }

            return array;
        }
    }
}

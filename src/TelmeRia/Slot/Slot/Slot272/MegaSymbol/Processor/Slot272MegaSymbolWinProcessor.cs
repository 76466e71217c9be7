/*
 * Lays win-state mega symbols over each reel cell covered by spread icons. A reel-by-line grid of
 * icon ids, sized from config once, is reset and refilled on each ReplaceAsync call. One win
 * control is then created at the same time for each non-zero cell, cached, attached to a holder
 * node found by configured name, given its icon id and placed at its cell. Finally every cached
 * control plays its show animation. Id 0 marks an empty cell, and controls stay until RemoveAll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Factory;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor {
    internal class Slot272MegaSymbolWinProcessor {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;
        private readonly Slot272MegaSymbolFactory _megaSymbolFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;

        /// <summary>
        /// Indexed [reel][line]. A value of 0 means no symbol. The grid is built once and reused on
        /// every call.
        /// </summary>
        private readonly List<List<int>> _iconsToReplace;
        private readonly Lazy<AbstractNode> _megaSymbolHolder;

        private readonly List<Slot272MegaSymbolControlWin> _megaSymbols = new List<Slot272MegaSymbolControlWin>();

        public Slot272MegaSymbolWinProcessor(ISlot272RegularConfig regularConfig,
                                             ISlot272MegaSymbolConfig megaSymbolConfig,
                                             Slot272MegaSymbolFactory megaSymbolFactory,
                                             ISlotSceneProvider slotSceneProvider) {
            _regularConfig = regularConfig;
            _megaSymbolConfig = megaSymbolConfig;
            _megaSymbolFactory = megaSymbolFactory;
            _slotSceneProvider = slotSceneProvider;

            // For example, 5 reels and 3 lines give 5 lists of 3 zeros each.
            _iconsToReplace = Enumerable.Range(0, _regularConfig.ReelCount)
                                        .Select(x => Enumerable.Repeat(0, _regularConfig.LineCount)
                                                               .ToList())
                                        .ToList();
            _megaSymbolHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>(_megaSymbolConfig.MegaSymbolWinHolderName));
        }

        /// <summary>
        /// Iterates through icons and replaces symbols covered by spread icons
        /// </summary>
        /// <param name="icons"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task ReplaceAsync(IList<SpreadIconsItem> icons, CancellationToken token) {
            PrepareIconsToReplace(icons);

            await LoadMegaSymbolsAsync(token);
            // Show runs on every cached control, including any from earlier calls that RemoveAll
            // has not cleared.
            await Task.WhenAll(_megaSymbols.Select(x => x.ShowAsync(token)));
        }

        #region Preparing

        /// <summary>
        /// Checks icons and prepare list of symbols to load symbols
        /// </summary>
        /// <param name="icons"></param>
        private void PrepareIconsToReplace(IList<SpreadIconsItem> icons) {
            // Zeroing first keeps ids from an earlier call from leaving stale symbols.
            for (var reel = 0; reel < _iconsToReplace.Count; reel++) {
                for (var line = 0; line < _iconsToReplace[reel].Count; line++) {
                    _iconsToReplace[reel][line] = 0;
                }
            }
            foreach (var icon in icons) {
                var id = icon.spreadIcon.id;
                for (var i = 0; i < icon.iconsToSpread.Count; i++) {
                    var position = icon.iconsToSpread[i].position;
                    // Negative positions have no cell in this grid and are skipped.
                    if (position < 0) continue;
                    var index = position.GetIndex(_regularConfig.ReelCount);
                    // Lines at or past LineCount are skipped. The reel index is used as GetIndex
                    // returns it.
                    if (index.Line >= _regularConfig.LineCount) continue;
                    // Where spread areas overlap, the later item's id overwrites the earlier one.
                    // A spread id of 0 would leave its cells looking empty.
                    _iconsToReplace[index.Reel][index.Line] = id;
                }
            }
        }

        #endregion

        #region Loading
        /// <summary>
        /// Checks which icons has been set and adds them to holder 
        /// </summary>
        /// <param name="token"></param>
        private Task LoadMegaSymbolsAsync(CancellationToken token) {
            var loadTask = new List<Task>();
            for (var reel = 0; reel < _iconsToReplace.Count; reel++) {
                for (var line = 0; line < _iconsToReplace[reel].Count; line++) {
                    var iconId = _iconsToReplace[reel][line];
                    // Skips empty cells, so only cells given a non-zero id get a control.
                    if (iconId == 0) continue;
                    // All loads start before any is awaited, so the cache fills in completion
                    // order, not grid order.
                    loadTask.Add(LoadMegaSymbolAndAddToHolderAsync(iconId, reel, line, token));
                }

            }
            // If one load fails, the returned task faults, while symbols that already loaded stay
            // cached.
            return Task.WhenAll(loadTask);
        }

        /// <summary>
        /// Adds symbol to cache 
        /// </summary>
        /// <param name="symbol"></param>
        private void AddToCache(Slot272MegaSymbolControlWin symbol) {
            _megaSymbols.Add(symbol);
        }

        /// <summary>
        /// Adds symbol scene to holder
        /// </summary>
        /// <param name="symbol"></param>
        private void AddToHolder(Slot272MegaSymbolControlWin symbol) {
            _megaSymbolHolder.Value.AddChild(symbol.Scene);
        }

        /// <summary>
        /// Loads symbol and adds to holder on position 
        /// </summary>
        /// <param name="iconId"></param>
        /// <param name="reel"></param>
        /// <param name="line"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task LoadMegaSymbolAndAddToHolderAsync(int iconId, int reel, int line, CancellationToken token) {
            var symbol = await _megaSymbolFactory.CreateMegaSymbolWinAsync(token);
            // Cached and attached before the icon id and position are set. Reel and Line are set
            // only after SetIconIdAsync finishes.
            AddToCache(symbol);
            AddToHolder(symbol);
            await symbol.SetIconIdAsync(iconId, token);
            symbol.Reel = reel;
            symbol.Line = line;
        }

        #endregion

        #region Removing

        public void RemoveAll() {
            // Clears the cache, then disposes every child of the holder, so the next ReplaceAsync
            // starts with no symbols.
            _megaSymbols.Clear();
            _megaSymbolHolder.Value.RemoveAllChildren(ComponentRemoveMode.Dispose);
        }

        #endregion
    }
}

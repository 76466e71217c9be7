/*
 * Places the mega symbols that land on the reels. StopWithDelayAsync waits, then gets a stop
 * control from the factory, attaches its scene to a holder node found by configured name, and
 * keeps it in a list. It then sets the control's size and reel/line position, plays its stop
 * animation, and plays the stop sound. WinAsync plays the win sound and the win animation on every
 * kept control. Controls build up across calls until RemoveAll clears the list and disposes the
 * holder's children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Factory;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Sound;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Processor {
    internal class Slot272MegaSymbolStopProcessor {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272MegaSymbolConfig _megaSymbolConfig;
        private readonly Slot272MegaSymbolFactory _megaSymbolFactory;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Slot272MegaSymbolSoundProvider _soundProvider;
        private readonly IFramePulse _framePulse;

        private readonly Lazy<AbstractNode> _megaSymbolHolder;

        private readonly List<Slot272MegaSymbolControlStop> _megaSymbols = new List<Slot272MegaSymbolControlStop>();

        public Slot272MegaSymbolStopProcessor(ISlot272RegularConfig regularConfig,
                                              ISlot272MegaSymbolConfig megaSymbolConfig,
                                              Slot272MegaSymbolFactory megaSymbolFactory,
                                              ISlotSceneProvider slotSceneProvider,
                                              Slot272MegaSymbolSoundProvider soundProvider,
                                              IFramePulse framePulse) {
            _regularConfig = regularConfig;
            _megaSymbolConfig = megaSymbolConfig;
            _megaSymbolFactory = megaSymbolFactory;
            _slotSceneProvider = slotSceneProvider;
            _soundProvider = soundProvider;
            _framePulse = framePulse;

            _megaSymbolHolder = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>(_megaSymbolConfig.MegaSymbolStopHolderName));
        }

        /// <summary>
        /// Waits some time and then set symbol icon with id
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="delay"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task StopWithDelayAsync(SpreadIconsItem icon, int delay, CancellationToken token) {
            // The wait runs on the frame pulse, so it follows game time and ends early with the
            // token.
            await GameTimer.Wait(delay, _framePulse, token);
            await StopMegaSymbolAsync(icon, token);
            // The sound plays only after the stop animation finishes. A cancellation or failure
            // before this point skips it.
            _soundProvider.PlayMegaSymbolStopSound();
        }

        /// <summary>
        /// Plays win animation on all symbols
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public Task WinAsync(CancellationToken token) {
            // The sound plays even when no symbols are kept. Task.WhenAll over an empty list
            // completes at once.
            _soundProvider.PlayMegaSymbolWinSound();
            return Task.WhenAll(_megaSymbols.Select(x => x.WinAsync(token)));
        }

        #region Private

        /// <summary>
        /// Create and play stop animation for symbol 
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task StopMegaSymbolAsync(SpreadIconsItem icon, CancellationToken token) {
            var pos = GetIconPosition(icon.spreadIcon.position);
            var id = icon.spreadIcon.id;
            // Takes the side length from the covered-cell count, assuming a square area: 9 cells
            // gives 3 and 4 gives 2. Convert.ToInt32 rounds to nearest, so 5 cells gives sqrt
            // 2.236, which rounds to 2.
            var iconSize = Convert.ToInt32(Math.Sqrt(icon.iconsToSpread.Count));

            var symbol = await LoadMegaSymbolAsync(id, iconSize, token);
            // The control is attached and cached before its position is set and before it stops.
            // If StopAsync throws, it stays in both places until RemoveAll.
            AddToHolder(symbol);
            AddToCache(symbol);

            symbol.Size = iconSize;
            symbol.Reel = pos.Reel;
            symbol.Line = pos.Line;

            // Size, Reel and Line are all set before the stop animation starts.
            await symbol.StopAsync(token);
        }

        /// <summary>
        /// Calculates index in reels view
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private IconIndex GetIconPosition(int position) {
            // Negative positions count back from the last reel, giving negative line numbers. With
            // ReelCount 5, -1 maps to reel 4, line -1; -2 maps to reel 3, line -1; -6 maps to reel
            // 4, line -2.
            if (position < 0) {
                position++;
                position *= -1;
                var reel = _regularConfig.ReelCount - position % _regularConfig.ReelCount - 1;
                var line = position / _regularConfig.ReelCount + 1;
                return new IconIndex(reel, -line, 0, true);
            }
            // Non-negative positions use the shared flat-index mapping.
            return position.GetIndex(_regularConfig.ReelCount);
        }

        /// <summary>
        /// Adds symbol to cache
        /// </summary>
        /// <param name="symbol"></param>
        private void AddToCache(Slot272MegaSymbolControlStop symbol) {
            _megaSymbols.Add(symbol);
        }

        /// <summary>
        /// Adds symbol scene to holder
        /// </summary>
        /// <param name="symbol"></param>
        private void AddToHolder(Slot272MegaSymbolControlStop symbol) {
            _megaSymbolHolder.Value.AddChild(symbol.Scene);
        }

        /// <summary>
        /// Loads symbol from config 
        /// </summary>
        /// <param name="iconId"></param>
        /// <param name="iconSize"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private Task<Slot272MegaSymbolControlStop> LoadMegaSymbolAsync(int iconId, int iconSize, CancellationToken token) {
            return _megaSymbolFactory.CreateMegaSymbolStopAsync(iconId, iconSize, token);
        }

        #endregion

        public void RemoveAll() {
            // The list is emptied first, then every child of the holder is disposed, whoever added
            // it.
            _megaSymbols.Clear();
            _megaSymbolHolder.Value.RemoveAllChildren(ComponentRemoveMode.Dispose);
        }
    }
}

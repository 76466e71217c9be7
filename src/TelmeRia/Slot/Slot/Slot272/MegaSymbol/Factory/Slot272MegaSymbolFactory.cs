/*
 * Builds the three mega-symbol controls (spin, stop and win). Each create method asks the UI
 * control factory to create and initialize the matching UI control, calls ThrowCanceledIfNull on
 * the result, and wraps it in a control together with the reel engine's symbol size. That reel
 * engine is chosen by the config's AnimEngineIndex. It is looked up only when a control is first
 * built, not in the constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Control;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Ui;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot272.MegaSymbol.Factory {
    internal class Slot272MegaSymbolFactory {
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly SlotUiControlFactory _uiControlFactory;

        private readonly Lazy<ReelEngine> _reelEngine;
        private Vector2D SymbolSize => _reelEngine.Value.ReelConfig.SymbolSize;

        public Slot272MegaSymbolFactory(ISlot272RegularConfig regularConfig, IMultiReelEngine multiReelEngine, SlotUiControlFactory uiControlFactory) {
            _multiReelEngine = multiReelEngine;
            _uiControlFactory = uiControlFactory;

            // The lambda runs on the first SymbolSize read, so ReelEngines only has to hold this
            // index by the time the first control is created.
            _reelEngine = new Lazy<ReelEngine>(() => _multiReelEngine.ReelEngines[regularConfig.AnimEngineIndex]);

        }

        public async Task<Slot272MegaSymbolControlSpin> CreateMegaSymbolSpinAsync(int iconSize, CancellationToken token) {
            // The size is sent as a square text key, for example 3 becomes "3x3". It is passed to
            // the UI factory twice.
            var iconSizeString = FormatIconSize(iconSize);
            var uiControl = await _uiControlFactory.CreateAndInitializeAsync<Slot272MegaSymbolSpinUiControl>(token, iconSizeString, iconSizeString);
            uiControl.ThrowCanceledIfNull();
            return new Slot272MegaSymbolControlSpin(uiControl, SymbolSize);
        }

        public async Task<Slot272MegaSymbolControlStop> CreateMegaSymbolStopAsync(int iconId,
                                                                                  int iconSize,
                                                                                  CancellationToken token) {
            var iconSizeString = FormatIconSize(iconSize);
            // The stop control gets the same size string on both sides of the icon id, so one
            // factory call picks both the size and the icon.
            var uiControl = await _uiControlFactory.CreateAndInitializeAsync<Slot272MegaSymbolStopUiControl>(token, iconSizeString, iconId, iconSizeString);
            uiControl.ThrowCanceledIfNull();
            return new Slot272MegaSymbolControlStop(uiControl, SymbolSize);
        }

        public async Task<Slot272MegaSymbolControlWin> CreateMegaSymbolWinAsync(CancellationToken token) {
            // The win control needs no size or id arguments here; its icon is set later by its
            // caller.
            var uiControl = await _uiControlFactory.CreateAndInitializeAsync<Slot272MegaSymbolWinUiControl>(token);
            uiControl.ThrowCanceledIfNull();
            return new Slot272MegaSymbolControlWin(uiControl, SymbolSize);
        }

        private string FormatIconSize(int size) {
            // Repeats the same number on both sides, for example 2 gives "2x2", so only square
            // sizes can be expressed.
            return string.Format("{0}x{1}", size, size);
        }
    }
}

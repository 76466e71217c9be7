/*
 * Plays the mega-symbol feature. The footer goes busy, base-game fake reels are set, and the
 * mega-symbol sound starts while the background changes. A spin and a stop then run together over
 * a random duration, followed by the win presentation and a return to idle. Cancellation is
 * checked between every awaited phase, so a cancelled stage skips the rest, including the idle
 * footer.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.BackgroundChanger;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Controller;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.RandomProvider;
using TelmeRia.Slot.Slot.Slot272.MegaSymbol.Sound;
using TelmeRia.Slot.Slot.Slot272.SmartFakeReels;

namespace TelmeRia.Slot.Slot.Slot272.StateMachine.StateControllers
{
    internal class Slot272MegaSymbolFeatureController
    {
        /// <summary>
        /// Sets the share of the spin duration removed from the stop duration. With 5, the stop
        /// gets four fifths of the spin time.
        /// </summary>
        private const int UntilStopDurationDivider = 5;

        private readonly ISpinStopFooter _spinStopFooter;
        private readonly ISlot272MegaSymbolController _megaSymbolController;
        private readonly Slot272MegaSymbolRandomProvider _randomProvider;
        private readonly Slot272MegaSymbolBackgroundChanger _backgroundChanger;
        private readonly ISlot272SmartFakeReelsController _smartFakeReelsController;
        private readonly Slot272MegaSymbolSoundProvider _soundProvider;

        public Slot272MegaSymbolFeatureController(
            ISpinStopFooter spinStopFooter, 
            ISlot272MegaSymbolController megaSymbolController,
            Slot272MegaSymbolRandomProvider randomProvider, 
            Slot272MegaSymbolBackgroundChanger backgroundChanger,
            ISlot272SmartFakeReelsController smartFakeReelsController, 
            Slot272MegaSymbolSoundProvider soundProvider)
        {
            _spinStopFooter = spinStopFooter;
            _megaSymbolController = megaSymbolController;
            _randomProvider = randomProvider;
            _backgroundChanger = backgroundChanger;
            _smartFakeReelsController = smartFakeReelsController;
            _soundProvider = soundProvider;
        }

        public async Task ProcessMegaSymbolAsync(CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            _spinStopFooter.ToBusyStop();
            // This step uses the base-game fake reels, the same set as the base-game step, not the
            // free-spin reels.
            _smartFakeReelsController.SetBaseGameSmartFakeReels();
            _soundProvider.StartMegaSymbolBgSound();
            await _backgroundChanger.ChangeToMegaSymbolAsync(token);

            token.ThrowIfCancellationRequested();

            var spinDuration = _randomProvider.RandomSpinDuration;
            // The stop duration is computed as the spin duration minus one fifth of it. For
            // example, a spin duration of 10 gives a stop duration of 10 - 2 = 8.
            var stopDuration = spinDuration - spinDuration / UntilStopDurationDivider;
            // Both tasks start at once, and both must complete before the win is shown. StopAsync
            // receives the shorter duration.
            await Task.WhenAll(
                _megaSymbolController.SpinAsync(spinDuration, token),
                _megaSymbolController.StopAsync(stopDuration, token));

            token.ThrowIfCancellationRequested();

            // The win presentation runs only after the spin and the stop have both finished.
            await _megaSymbolController.WinAsync(token);

            token.ThrowIfCancellationRequested();
            
            _spinStopFooter.ToIdleStop();
        }
    }
}

/*
 * Coordinates the egg tetris round. ITetris raises events for falling eggs and collected lines,
 * and the handlers answer with animations. Burning a line adds golden egg pays to a running
 * balance, burns white eggs, and advances per-color progress counters that pay a progressive win
 * at 12. InitGameField must run before any line is burned, because it creates the progress copy.
 * Clear resets the balance, animator and tetris, and Dispose detaches the event handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using TelmeRia.Slot.Slot.Slot218.EggTetris;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;
using TelmeRia.Slot.Slot.Slot218.Progressive;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot218
{
    internal class Slot218TetrisController : IDisposable
    {
        private const int ProgressiveJackpotMultiplier = 3;
        private const int ProgressiveJackpotCount = 12;
        private readonly IIconsValueProvider _iconsValueProvider;
        private readonly ISlot218ProgressiveAnimator _progressAnimator;
        private readonly ISlot218ResponseProvider _responseProvider;
        private readonly ITetrisAnimator _tetrisAnimator;
        private readonly ITetris _tetris;
        /// <summary>
        /// A mutable copy of the per-color counts, created in InitGameField.
        /// </summary>
        private Dictionary<ColoredEggsEnum, int> _progress;
        private bool _disposed = false;
        /// <summary>
        /// The running win shown on the prize egg; set by SetBalance, grown by golden eggs and
        /// progressive wins, zeroed by Clear.
        /// </summary>
        private long _balance;

        public Slot218TetrisController(ITetrisAnimator tetrisAnimator, ITetris tetris,
            IIconsValueProvider iconsValueProvider, ISlot218ProgressiveAnimator progressAnimator,
            ISlot218ResponseProvider responseProvider)
        {
            _tetrisAnimator = tetrisAnimator;
            _tetris = tetris;
            _iconsValueProvider = iconsValueProvider;
            _progressAnimator = progressAnimator;
            _responseProvider = responseProvider;

            // Attached here and detached only in Dispose.
            _tetris.OnFallingItems += OnFallingEggs;
            _tetris.OnLinesCollected += OnLinesCollected;
        }

        public void InitGameField(IReadOnlyList<IReadOnlyList<int>> initialIcons,
            IReadOnlyDictionary<ColoredEggsEnum, int> progress)
        {
            _tetrisAnimator.PutStaticIconsOnPositions(initialIcons);
            _tetrisAnimator.HardSetToEmptyIcon();
            // Copied so that incrementing counters never changes the caller's read-only map.
            _progress = progress.ToDictionary(x => x.Key, y => y.Value);
        }

        public void SetBalance(long currentRespinsWin)
        {
            _balance = currentRespinsWin;
            _tetrisAnimator.SetPrizeEgg(_balance);
        }

        public Task UpdateGameFieldAsync(IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            return _tetris.ProcessResponseAsync(viewReels);
        }
        
        public void Clear()
        {
            _balance = 0L;
            _tetrisAnimator.Clear();
            // Progress counters are not reset here; they keep their values until InitGameField
            // copies new ones.
            _tetris.Reset();
        }

        private async Task OnFallingEggs(IReadOnlyList<TetrisFallingItemData> eggs)
        {
            // Eggs grow first, stopped icons are then set to empty, and only then do the eggs
            // fall.
            await _tetrisAnimator.GrowEggsAsync(eggs);
            _tetrisAnimator.SetAllStoppedToEmpty();
            await _tetrisAnimator.FallEggsAsync(eggs);
        }

        private async Task OnLinesCollected(IReadOnlyList<IReadOnlyList<int>> lines)
        {
            _tetrisAnimator.SetAllStoppedToEmpty();
            // The multiplier is the number of lines collected in this one event, e.g. 2 lines make
            // every golden egg in both lines pay twice its value.
            var multiplier = lines.Count;

            foreach (var line in lines)
            {
                _tetrisAnimator.TurnOnBurningIndicator(multiplier);
                await BurnLineAsync(line, multiplier);
                _tetrisAnimator.TurnOffBurningIndicator(multiplier);
                // The field moves down one line after each burned line, before the next line
                // starts.
                await _tetrisAnimator.ShiftFieldOneLineDownAsync();
            }
        }

        private async Task BurnLineAsync(IReadOnlyList<int> line, int multiplier)
        {
            // i is the column within the line and is passed to each burn animation.
            for(var i = 0; i < line.Count; i++)
            {
                var iconId = line[i];
                // White egg
                if (iconId == 14)
                {
                    await _tetrisAnimator.BurnWhiteEggAsync(i, iconId);
                }
                else if (Slot218Constants.GoldenEggIds.Contains(iconId))
                {
                    // E.g. an egg value of 500 with 2 lines gives a pay of 1000, added to the
                    // balance before any popup or burn animation.
                    var pay = _iconsValueProvider.IconValues[iconId] * multiplier;
                    _balance += pay;

                    // Jackpot popups appear only for golden ids listed in GoldenIconToJackpot, and
                    // before the egg's burn animation.
                    var isJackpot = Slot218Constants.GoldenIconToJackpot.ContainsKey(iconId);
                    if (isJackpot)
                    {
                        await _tetrisAnimator.ShowJackpotPopupAsync(pay,
                            Slot218Constants.GoldenIconToJackpot[iconId],
                            multiplier,
                            true
                        );
                    }

                    await _tetrisAnimator.BurnGoldenEggAsync(i, iconId, pay, _balance, isJackpot);
                }
                else if (Slot218Constants.ColoredEggIds.Contains(iconId))
                {
                    await _tetrisAnimator.BurnColorEggAsync(i, iconId);
                    // The color's progressive amount from the current response, floored to a whole
                    // number, e.g. 123.9 becomes 123; it is read on every colored egg, whether or
                    // not the counter reaches 12.
                    var progressWinAmount =
                        (long)Math.Floor(
                            _responseProvider.Current.ProgressJackpot[Slot218Constants.ColoredIconToProgress[iconId]]);

                    await UpdateProgressAsync(iconId, progressWinAmount);
                }
            }
        }

        private async Task UpdateProgressAsync(int iconId, long winAmount)
        {
            var color = Slot218Constants.ColoredIconToProgress[iconId];
            // Incremented before the animation, so the animator receives the new count, e.g. 11
            // becomes 12 and triggers the win.
            _progress[color]++;

            // After 12 collected eggs of one color, the player wins that color's egg jackpot
            await _progressAnimator.UpdateProgressAsync(color, _progress[color]);
            // A counter at 12 or more pays the win, then is reset to 0.
            if (_progress[color] >= ProgressiveJackpotCount)
            {
                var cachedBalance = _balance;

                var balanceDelta = await ProcessProgressiveWinAsync(color, winAmount, iconId);
                // The new balance is the balance before the win plus the returned delta, so a pink
                // win leaves it unchanged.
                _balance = cachedBalance + balanceDelta;
                _tetrisAnimator.SetPrizeEgg(_balance);

                await ClearProgressForColorAsync(color);
            }
        }

        private Task ClearProgressForColorAsync(ColoredEggsEnum color)
        {
            // The counter is zeroed first, and the panel then animates back to step 0.
            _progress[color] = 0;
            return _progressAnimator.UpdateProgressAsync(color, 0);
        }

        private async Task<long> ProcessProgressiveWinAsync(ColoredEggsEnum color, long winAmount,
            int colorIconId)
        {
            // Pink shows a free spins popup with the amount cast to int and returns 0, adding
            // nothing to the balance.
            if (color == ColoredEggsEnum.Pink)
            {
                await _tetrisAnimator.ShowJackpotFreeSpinsPopupAsync((int)winAmount);
                return 0;
            }

            // Because of two differents colors and count of egg are jackpots, 
            // We should earn jackpot by golden egg value, but with progressive sounds.
            // Excepting here color pink.
            var goldenIconId = Slot218Constants.ColoredIconIdToGoldenPayingIconId[colorIconId];

            // The constant 3 and false go only to the popup; the amount returned below is not
            // scaled by them.
            await _tetrisAnimator.ShowJackpotPopupAsync(winAmount, Slot218Constants.GoldenIconToJackpot[goldenIconId],
                ProgressiveJackpotMultiplier, false);

            return winAmount;
        }

        public void Dispose()
        {
            // A second call returns at once, so handlers are never detached twice.
            if (_disposed) return;

            _tetris.OnFallingItems -= OnFallingEggs;
            _tetris.OnLinesCollected -= OnLinesCollected;
            _disposed = true;
        }
    }
}

/*
 * Carries one spin's data for this game: the view reels, progress and jackpot values per egg
 * color, the field used by the egg tetris, respin figures and average-bet flags.
 * Slot218ResponseProvider builds it from a SpinResponse. Every property is get-only and set once
 * in the constructor.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot218.DataProvider
{
    public class Slot218Response
    {
        public Slot218Response(
            IReadOnlyList<IReadOnlyList<int>> viewReels,
            IReadOnlyDictionary<ColoredEggsEnum, int> progress,
            IReadOnlyList<IReadOnlyList<int>> tetrisGameField,
            IReadOnlyDictionary<ColoredEggsEnum, double> progressJackpot,
            long respinsWin, int reSpinCount, long respinsCompensation,
            bool didFinishProgress, double averageBet, bool isPlayingOnAverageBet)
        {
            TetrisGameField = tetrisGameField;
            RespinsWin = respinsWin;
            ViewReels = viewReels;
            Progress = progress;
            ReSpinCount = reSpinCount;
            RespinsCompensation = respinsCompensation;
            DidFinishProgress = didFinishProgress;
            AverageBet = averageBet;
            IsPlayingOnAverageBet = isPlayingOnAverageBet;
            ProgressJackpot = progressJackpot;
        }

        public IReadOnlyList<IReadOnlyList<int>> ViewReels { get; }
        public IReadOnlyDictionary<ColoredEggsEnum, int> Progress { get; }
        public IReadOnlyDictionary<ColoredEggsEnum, double> ProgressJackpot { get; }
        /// <summary>
        /// The provider passes the response's own view reel list here, while ViewReels gets a copy
        /// of the outer list.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<int>> TetrisGameField { get; }
        /// <summary>
        /// The provider fills RespinsWin from CollapsingWinAmount and RespinsCompensation from the
        /// response's WinAmount.
        /// </summary>
        public long RespinsWin { get; }
        public long RespinsCompensation { get; }
        public int ReSpinCount { get; }
        public double AverageBet { get; }
        public bool DidFinishProgress { get; }
        public bool IsPlayingOnAverageBet { get; }
    }
}

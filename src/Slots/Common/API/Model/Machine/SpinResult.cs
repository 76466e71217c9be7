/*
 * Describes one spin's outcome: the bet and average bet, win amounts, the visible reel grid and
 * win lines, and state for free spins, respins, bonuses, scatters, super stacks, progressives and
 * features. Responses reach it through SpinGameResponse.spinResult and
 * StartGameResponse.lastSpinResult.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Machine
{
    public class SpinResult
    {
        public double averageBet { get; set; }
        public SpinBet bet { get; set; }
        public int bonusChoosenRoom { get; set; }
        public bool bonus { get; set; }
        public BonusLobbyInfo bonusLobbyInfo { get; set; }
        public List<int> brokenTilesPosition { get; set; }
        /// <summary>
        /// collapsingWinAmount and winAmount are long while freeSpinsAmount is double, so adding a
        /// double into either needs an explicit cast.
        /// </summary>
        public long collapsingWinAmount { get; set; }
        /// <summary>
        /// Each SpinFeature carries an untyped values list that readers must cast.
        /// </summary>
        public List<SpinFeature> features { get; set; }
        public int freeSpins { get; set; }
        public double freeSpinsAmount { get; set; }
        public int freeSpinModeId { get; set; }
        public double freeSpinsMultiplier { get; set; }
        public int gameStage { get; set; }
        public int increasingFreeSpinMultiplier { get; set; }
        public int linesCount { get; set; }
        public int minigameId { get; set; }
        public double minigamePoolSize { get; set; }
        public bool proceedEvaluation { get; set; }
        public List<ProgressiveState> progressiveStates { get; set; }
        /// <summary>
        /// randomEventMultiplier is a long, but freeSpinsMultiplier is a double and
        /// increasingFreeSpinMultiplier an int, so any combined math must convert between them.
        /// </summary>
        public long randomEventMultiplier { get; set; }
        public int reSpinCount { get; set; }
        public List<int> restoredIconsIndexes { get; set; }
        public bool scatter { get; set; }
        public string scatterType { get; set; }
        public List<SuperStack> superStacks { get; set; }
        public int surpriseType { get; set; }
        public int totalFreeSpins { get; set; }
        /// <summary>
        /// A list of integer lists, and this class does not require the inner lists to be the same
        /// length.
        /// </summary>
        public List<List<int>> viewReels { get; set; }
        public WildIconInfo wildIconInfo { get; set; }
        public long winAmount { get; set; }
        public List<WinLineResult> winLines { get; set; }
    }
}

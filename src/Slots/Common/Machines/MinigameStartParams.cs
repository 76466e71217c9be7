using ContentSystem.Scenes;
using TelmeRia.Core.ReelNetAPI;

namespace Slots.Common.Machines
{
    /// <summary>
    /// What a slot hands to the minigame (bonus game) it starts.
    /// </summary>
    public class MinigameStartParams
    {
        /// <summary>
        /// True when the minigame resumes after the game was restarted in the middle of it.
        /// </summary>
        public bool IsRestored { get; set; }

        /// <summary>
        /// True when the slot's scene is cleared while the minigame plays.
        /// </summary>
        public bool ClearScreen { get; set; }

        public bool ShowFooter { get; set; }

        public bool IsInGameBonus { get; set; }

        public int SubGameId { get; set; }

        /// <summary>
        /// The bonus (round) the minigame starts with.
        /// </summary>
        public int StartRound { get; set; }

        public int LinesCount { get; set; }

        public GameFeatureModel Bet { get; set; }

        public ProgressiveBonus ProgressiveBonus { get; set; }

        public SceneVersion SceneVersion { get; set; }
    }
}

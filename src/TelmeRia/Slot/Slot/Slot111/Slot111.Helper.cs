/*
 * Holds Slot111's fixed icon ids, rule constants and footer labels, along with static checks on
 * progressive states and win lines. It finds the regular-spin progressive state, whose id 4 lies
 * outside the four pot ids that the free-spins component handles. It also detects a bonus start in
 * checkpoints, recognises pot icons and finds an expanded wild among the winning cells.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot111
{
    internal class IconInfo
    {
        public int ReelIndex;
        public int LineIndex;
        public int Id;
    }

    public class Slot111Helper
    {
        public const int ScatterIconId = 1;
        public const int ExpandedWildIconId = 2;
        /// <summary>
        /// The four pot icon ids are not contiguous: the fourth is 17, not 16, so checks go through
        /// `IsProgressiveIcon` rather than a range.
        /// </summary>
        public const int Pot1Of4IconId = 13;
        public const int Pot2Of4IconId = 14;
        public const int Pot3Of4IconId = 15;
        public const int Pot4Of4IconId = 17;

		public const int NormalIconsStartId = 3;
		public const int NormalIconsEndId = 11;

        public const int ProgressiveGameId = 2;
        public const int RegularSpinProgressiveId = 4;
        public const int ProgressiveIconId = 18;
        public const int ProgressiveIconFakeId = 19;
        public const int SurpriseType = 6;

        /// <summary>
        /// Percent thresholds compared against a 0–99 roll in `Slot111IconEnumerator.GetNext`.
        /// </summary>
        public const int SmartFakeReelsAllIconsProbability = 50;
        public const int SmartFakeReelsWildIconProbability = 10;

        public const string StartBonusString = "START_BONUS_GAME";

        public const string FallStateName = "fall";
        public const string CycleStateName = "cycle";

        public const string TotalWinText = "TOTAL WIN:";
        public const string WinText = "WIN:";

        public int AnticipationIconId { get; } = ScatterIconId;
        public IList<int> IconsOrder = new List<int> { ProgressiveIconId };

        /// <summary>
        /// Linear search for the first state with id `RegularSpinProgressiveId`; a null list or no
        /// match gives null.
        /// </summary>
        public static ProgressiveState GetProgressiveState(IList<ProgressiveState> states)
        {
            if (states == null)
            {
                return null;
            }

            for (int i = 0, count = states.Count; i < count; ++i)
            {
                var state = states[i];
                if (state.id == RegularSpinProgressiveId)
                {
                    return state;
                }
            }

            return null;
        }

        public static bool IsProgressiveGameReceived(List<ProgressiveState> states)
        {
            return IsProgressiveGameReceived(GetProgressiveState(states));
        }

        /// <summary>
        /// True when any checkpoint's `winType` equals `START_BONUS_GAME` by ordinal string
        /// equality; a null state or null checkpoint list gives false.
        /// </summary>
        public static bool IsProgressiveGameReceived(ProgressiveState state)
        {
            if (state?.checkpoints == null)
            {
                return false;
            }

            for (int i = 0, count = state.checkpoints.Count; i < count; ++i)
            {
                var checkpoint = state.checkpoints[i];
                if (checkpoint.winType == StartBonusString)
                {
                    return true;
                }
            }

            return false;
        }

        public static bool IsProgressiveIcon(int id)
        {
            return (id == Pot1Of4IconId) ||
                (id == Pot2Of4IconId) ||
                (id == Pot3Of4IconId) ||
                (id == Pot4Of4IconId);
        }

        /// <summary>
        /// Win-line icons are flat cell indexes in row-major order over `viewReels`, with the row
        /// width taken from the first row. With 5 reels, index 7 is reel 2 and row 1. Returns true
        /// on the first cell that holds the expanded wild.
        /// </summary>
        public static bool IsExpandedWildOnWinLines(List<WinLineResult> winLines, List<List<int>> viewReels)
        {
            if ((winLines == null) ||
                (viewReels == null) ||
                (viewReels.Count == 0) ||
                (winLines.Count == 0))
            {
                return false;
            }

            var lineLength = viewReels[0].Count;

            for (int i = 0; i < winLines.Count; i++)
            {
                var winLine = winLines[i];

                for (int j = 0; j < winLine.icons.Count; j++)
                {
                    var icon = winLine.icons[j];
                    var reelIndex = icon % lineLength;
                    var lineIndex = icon / lineLength;
                    var iconId = viewReels[lineIndex][reelIndex];
                    if (iconId == ExpandedWildIconId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}

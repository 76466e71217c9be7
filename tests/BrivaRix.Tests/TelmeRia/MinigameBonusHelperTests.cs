/*
 * Checks the bonus helper. The finish text divides the win by the bet, 5000 / 100 = 50, and the
 * total win adds lost picks by their size.
 */
using System.Collections.Generic;
using TelmeRia.Minigame;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class MinigameBonusHelperTests
    {
        [Fact]
        public void TheFinishFormulaShowsTheWinAsMultiplierTimesBet()
        {
            Assert.Equal("50 X 100 = 5,000", BonusHelper.GetFinishFormula(5000, 100));
        }

        [Fact]
        public void LostPicksCountAsMuchAsWonOnesAndStatesGoByBoardPositionWhenNotOnePerPick()
        {
            Assert.Equal(30, BonusHelper.GetTotalWinByUserChoices(new List<int> {2, 0}, new List<int> {10, -20}));
            // With three states for two picks, the states are read by board position. Positions 2
            // and 0 hold -10 and 5, giving 10 + 5 = 15. In the line above, one state per pick
            // gives 10 + 20 = 30.
            Assert.Equal(15, BonusHelper.GetTotalWinByUserChoices(new List<int> {2, 0}, new List<int> {5, 7, -10}));
        }
    }
}

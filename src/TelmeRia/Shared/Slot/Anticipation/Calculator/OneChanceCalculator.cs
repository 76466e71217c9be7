using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// Gives anticipation one chance: only the first reel that OnePerReelCalculator anticipates does (inside
    /// ReelIndexLimit, its earlier reels' icons, at most one a reel, within IconCountLimit); it succeeds when it
    /// lands one more. No later reel anticipates.
    /// </summary>
    public class OneChanceCalculator : IAnticipatorCalculator
    {
        private readonly OnePerReelCalculator _onePerReelCalculator;

        public OneChanceCalculator(AnticipationCalculatorConfig config)
        {
            _onePerReelCalculator = new OnePerReelCalculator(config);
        }

        public IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels)
        {
            return _onePerReelCalculator.Calculate(anticipatedIcons, viewReels).Take(1).ToList();
        }
    }
}

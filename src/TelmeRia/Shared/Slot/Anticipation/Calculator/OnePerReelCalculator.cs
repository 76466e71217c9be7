using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// Counts at most one anticipated icon per reel, left to right. A reel inside ReelIndexLimit
    /// anticipates when the icons landed on the reels before it are within IconCountLimit; it
    /// succeeds when it lands one more.
    /// </summary>
    public class OnePerReelCalculator : IAnticipatorCalculator
    {
        private readonly AnticipationCalculatorConfig _config;

        public OnePerReelCalculator(AnticipationCalculatorConfig config)
        {
            _config = config;
        }

        public IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels)
        {
            var result = new List<IReelAnticipationResult>();
            var counter = new AnticipationCounter(_config.IconCountLimit);
            var iconsOnReels = new List<IconIndex>();

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var line = viewReels[reel].FindIndex(anticipatedIcons.Contains);

                if (_config.ReelIndexLimit.Contains(reel) && counter.IsAnticipationEnabled)
                {
                    result.Add(new ReelAnticipationResult(reel, anticipatedIcons, iconsOnReels.ToList(), new List<int>())
                    {
                        IsAnticipationSuccessful = line >= 0
                    });
                }

                if (line >= 0)
                {
                    counter.Increment();
                    iconsOnReels.Add(new IconIndex(reel, line, viewReels[reel][line]));
                }
            }

            return result;
        }
    }
}

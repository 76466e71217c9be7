using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// Counts anticipated icons on an unbroken run of reels from the left. A reel inside
    /// ReelIndexLimit anticipates while every reel before it landed at least one icon and their
    /// count is within IconCountLimit; it succeeds when it lands one too. The first reel without
    /// an icon ends the run, and no reel after it anticipates.
    /// </summary>
    public class ContinuousCalculator : IAnticipatorCalculator
    {
        private readonly AnticipationCalculatorConfig _config;

        public ContinuousCalculator(AnticipationCalculatorConfig config)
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
                var lines = Enumerable.Range(0, viewReels[reel].Count)
                    .Where(line => anticipatedIcons.Contains(viewReels[reel][line])).ToList();

                if (_config.ReelIndexLimit.Contains(reel) && counter.IsAnticipationEnabled)
                {
                    result.Add(new ReelAnticipationResult(reel, anticipatedIcons, iconsOnReels.ToList(), new List<int>())
                    {
                        IsAnticipationSuccessful = lines.Count > 0
                    });
                }

                if (lines.Count == 0)
                {
                    break;
                }

                foreach (var line in lines)
                {
                    counter.Increment();
                    iconsOnReels.Add(new IconIndex(reel, line, viewReels[reel][line]));
                }
            }

            return result;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Shared.Slot.Anticipation.Calculator
{
    /// <summary>
    /// Gives anticipation one chance: only the first reel inside ReelIndexLimit whose earlier
    /// reels landed a count of anticipated icons (at most one a reel) within IconCountLimit
    /// anticipates; it succeeds when it lands one more. No later reel anticipates.
    /// </summary>
    public class OneChanceCalculator : IAnticipatorCalculator
    {
        private readonly AnticipationCalculatorConfig _config;

        public OneChanceCalculator(AnticipationCalculatorConfig config)
        {
            _config = config;
        }

        public IList<IReelAnticipationResult> Calculate(IList<int> anticipatedIcons, List<List<int>> viewReels)
        {
            var counter = new AnticipationCounter(_config.IconCountLimit);
            var iconsOnReels = new List<IconIndex>();

            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                var line = viewReels[reel].FindIndex(anticipatedIcons.Contains);

                if (_config.ReelIndexLimit.Contains(reel) && counter.IsAnticipationEnabled)
                {
                    return new List<IReelAnticipationResult>
                    {
                        new ReelAnticipationResult(reel, anticipatedIcons, iconsOnReels.ToList(), new List<int>())
                        {
                            IsAnticipationSuccessful = line >= 0
                        }
                    };
                }

                if (line >= 0)
                {
                    counter.Increment();
                    iconsOnReels.Add(new IconIndex(reel, line, viewReels[reel][line]));
                }
            }

            return new List<IReelAnticipationResult>();
        }
    }
}

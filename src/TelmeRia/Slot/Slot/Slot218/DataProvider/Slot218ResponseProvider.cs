/*
 * Converts the raw SpinResponse for the current and previous spin into Slot218Response objects.
 * Egg progress, jackpot prizes and two flags are read from progressive states with fixed ids.
 * Current and Previous build a new object on every read and give null when there is no response.
 * Initialize builds EggsPaytable once from the start-game paytable, so it stays null until then.
 */
using System.Linq;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI.Model;

namespace TelmeRia.Slot.Slot.Slot218.DataProvider
{
    public class Slot218ResponseProvider : SlotComponent, ISlot218ResponseProvider, IResponseProvider<Slot218Response>
    {
        /// <summary>
        /// Checkpoint winType keys: the money key selects the prize checkpoint for most colors and
        /// the free-spins key the one for pink.
        /// </summary>
        private const string MoneyCheckpointKey = "COLLECT_AVG_BET_MULTIPLIER_TO_CALCULATION_SPIN_RESULT";
        private const string FreeSpinsCheckpointKey = "FREE_SPINS_COLLAPSING";
        /// <summary>
        /// These two progressive ids are read as flags: the flag is true when currentProgress is
        /// above zero.
        /// </summary>
        private const int ProgressiveCollectedId = 10;
        private const int ProgressivePayingOnAverageBetId = 13;
        
        public Slot218Response Current => ConvertToResponse(CurrentResponse);
        public Slot218Response Previous => ConvertToResponse(PreviousResponse);
        public IReadOnlyDictionary<int, int> EggsPaytable { get; private set; }

        /// <summary>
        /// Maps each egg color to the id of the progressive state that holds its progress and
        /// checkpoints.
        /// </summary>
        private readonly IReadOnlyDictionary<ColoredEggsEnum, int> _eggsResponseMap = new Dictionary<ColoredEggsEnum, int>
        {
            { ColoredEggsEnum.Blue, 6 },
            { ColoredEggsEnum.Green, 5 },
            { ColoredEggsEnum.Pink, 9 },
            { ColoredEggsEnum.Red, 8 },
            { ColoredEggsEnum.Purple, 7 },
        };

        public override void Initialize()
        {
            base.Initialize();
            EggsPaytable = ConvertEggPrices();
        }

        private Slot218Response ConvertToResponse(SpinResponse response)
        {
            if (response == null)
            {
                return null;
            }

            return new Slot218Response(
                ConvertViewReels(response.ViewReels),
                ConvertProgress(response),
                ConvertGameField(response),
                ConvertProgressJackpots(response),
                response.CollapsingWinAmount,
                response.ReSpinCount,
                response.WinAmount,
                DidUserCollectProgress(response),
                ConvertAverageBet(response),
                IsPlayingOnAverageBet(response)
            );
        }

        private bool IsPlayingOnAverageBet(SpinResponse response)
        {
            return IsProgressiveTrue(response, ProgressivePayingOnAverageBetId);
        }

        private bool DidUserCollectProgress(SpinResponse response)
        {
            return IsProgressiveTrue(response, ProgressiveCollectedId);
        }

        private bool IsProgressiveTrue(SpinResponse response, int progressiveId)
        {
            return GetEggProgress(response, progressiveId)?.currentProgress > 0;
        }

        private double ConvertAverageBet(SpinResponse response)
        {
            // Only the first AVERAGE_BET item is used; when GetFeatureValues returns null the
            // result is 0.
            return response.GetFeatureValues<AverageBetItem>("AVERAGE_BET")?[0].AverageBet ?? 0;
        }

        private IReadOnlyDictionary<ColoredEggsEnum, double> ConvertProgressJackpots(SpinResponse response)
        {
            Dictionary<ColoredEggsEnum, double> res = new Dictionary<ColoredEggsEnum, double>();
            foreach (KeyValuePair<ColoredEggsEnum, int> eggWithId in _eggsResponseMap)
            {
                ProgressiveState progress = GetEggProgress(response, eggWithId.Value);
                // The pink egg's value is the free-spins checkpoint value itself; each other color
                // gets multiplier times average bet.
                double eggJackpot = eggWithId.Key == ColoredEggsEnum.Pink
                    ? GetFreeSpinPrize(progress)
                    : GetJackpotPrize(progress);
                res.Add(eggWithId.Key, eggJackpot);
            }

            return res;
        }

        private double GetJackpotPrize(ProgressiveState progress)
        {
            // SingleOrDefault throws if more than one checkpoint has this winType; if none
            // matches, the checkpoint is null and the prize is 0.
            ProgressiveCheckpoint checkpoint = progress?.checkpoints?.
                SingleOrDefault(x => x.winType == MoneyCheckpointKey);
            
	        double? wonMultiplier = checkpoint?.ValueAsDouble();
            double? wonMultiplierBetSize = checkpoint?.averageBet;
            // For example, a multiplier of 5 and an averageBet of 200 give 1000; if either is null
            // the nullable product is null and 0 is returned.
            double? wonWin = wonMultiplier * wonMultiplierBetSize;
	    	return wonWin ?? 0;
        }
        
        private double GetFreeSpinPrize(ProgressiveState progress)
        {
            ProgressiveCheckpoint checkpoint = progress?.checkpoints?.
                SingleOrDefault(x => x.winType == FreeSpinsCheckpointKey);
	        return checkpoint?.ValueAsDouble() ?? 0;
        }
        
        private IReadOnlyList<IReadOnlyList<int>> ConvertGameField(SpinResponse response)
        {
            // Returns the response's own list without copying, unlike ConvertViewReels.
            return response.ViewReels;
        }

        private IReadOnlyDictionary<int, int> ConvertEggPrices()
        {
            Dictionary<int, int> paytable = new Dictionary<int, int>();
            foreach (int goldenEggId in Slot218Constants.GoldenEggIds)
            {
                // Takes the first prize for each golden egg id; a zero prize is replaced by the id
                // itself, so an id of 7 with prize 0 stores 7.
                int goldenEggPrice = MachineEnvironment.ResponseWrapper.REStartGameResponse.Paytable[goldenEggId].Prizes.First();
                goldenEggPrice = goldenEggPrice == 0 ? goldenEggId : goldenEggPrice;
                paytable.Add(goldenEggId, goldenEggPrice);
            }

            return paytable;
        }

        private IReadOnlyDictionary<ColoredEggsEnum, int> ConvertProgress(SpinResponse response)
        {
            IReadOnlyDictionary<ColoredEggsEnum, int> res =
                _eggsResponseMap.Keys.ToDictionary(key => key, key => GetEggsProgressValue(response, _eggsResponseMap[key]));
            return res;
        }
        
        private int GetEggsProgressValue(SpinResponse response, int progressId)
        {
            return GetEggProgress(response, progressId)?.currentProgress ?? 0;
        }

        private ProgressiveState GetEggProgress(SpinResponse response, int progressId)
        {
            // A null ProgressiveStates list and a missing id both yield a new ProgressiveState, so
            // callers never get null.
            return response.ProgressiveStates
                ?.FirstOrDefault(x => x.id == progressId) ?? new ProgressiveState();
        }

        private IReadOnlyList<IReadOnlyList<int>> ConvertViewReels(List<List<int>> viewReels)
        {
            // Copies only the outer list; the inner reel lists are still shared with the
            // SpinResponse.
            return new List<List<int>>(viewReels);
        }
    }
}

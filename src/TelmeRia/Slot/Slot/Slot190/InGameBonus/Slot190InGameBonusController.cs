/*
 * Runs an in-game bonus as a fixed sequence. One processor is created from the start parameters
 * and started, then fed each animation controller from the data provider in order, and finally
 * ended. The step results are folded into one Slot190BonusResult, an immutable holder of win
 * amount, total win and win type.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.Components.LockItLink.Rect;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot190.InGameBonus
{
    public class Slot190BonusResult
    {
        public long WinAmount { get; }
        public long TotalWin { get; }
        public ExtraWinType WinType { get; }

        public Slot190BonusResult(long winAmount, long totalWin, ExtraWinType winType)
        {
            WinAmount = winAmount;
            TotalWin = totalWin;
            WinType = winType;
        }
    }

    public class Slot190InGameBonusController : InGameBonusControllerBase<Slot190BonusResult>
    {
        private readonly IInGameProcessorFactory<IRectStackItemAnimationController, Slot190BonusResult> _factory;
        private readonly IMinigameDataProvider<IRectStackItemAnimationController> _dataProvider;

        public Slot190InGameBonusController(
            IInGameProcessorFactory<IRectStackItemAnimationController, Slot190BonusResult> factory,
            IMinigameDataProvider<IRectStackItemAnimationController> dataProvider)
        {
            _factory = factory;
            _dataProvider = dataProvider;
        }

        /// <summary>
        /// Each step is awaited before the next begins, so a controller is processed only after the
        /// previous one completes.
        /// </summary>
        public override async Task<Slot190BonusResult> ProcessBonusAsync(MinigameStartParams startParams)
        {
            var processor = _factory.Create(startParams);

            long winAmount = 0L;
            long totalWin = 0L;
            ExtraWinType winType = default(ExtraWinType);

            await processor.StartAsync();
            foreach (var controller in _dataProvider.GetData())
            {
                var result = await processor.ProcessNextAsync(controller);
                // Win amounts add up across steps, while TotalWin and WinType keep the last step's
                // values. Example: steps returning wins of 100 and 250 with totals of 100 and 350
                // give a WinAmount of 350 and a TotalWin of 350. With no controllers the result is
                // 0, 0 and the default win type.
                winAmount += result.WinAmount;
                totalWin = result.TotalWin;
                winType = result.WinType;
            }

            await processor.EndAsync();
            return new Slot190BonusResult(winAmount, totalWin, winType);
        }
    }
}

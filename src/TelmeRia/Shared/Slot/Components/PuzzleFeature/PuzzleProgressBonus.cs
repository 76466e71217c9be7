using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components.ProgressPanel;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature
{
    /// <summary>
    /// The puzzle's bonus: the picture's mini game is played on the server, which has no choice to
    /// make, so the bonus asks for its result, then announces the prize (EndProgressBonus) and waits
    /// for the listeners that show it. A cancelled stage plays nothing and wins nothing.
    /// </summary>
    internal class PuzzleProgressBonus : ProgressBonus
    {
        private const int NoChoice = 0;

        private readonly IStageHolder _stageHolder;

        public PuzzleProgressBonus(IStageHolder stageHolder, IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            _stageHolder = stageHolder;
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
            {
                return new ProgressBonusResult();
            }

            EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

            var response = await MiniGameRequestor.SendScatterRequestAsync(NoChoice);

            var awaiter = new Awaiter();
            awaiter.AddRef();
            EventAggregator.SendMessage(new SlotEvents.EndProgressBonus(awaiter, response.ProgressivePrize));
            awaiter.Release();
            await awaiter.Task;

            return new ProgressBonusResult { ProgressivePrize = response.ProgressivePrize };
        }
    }
}

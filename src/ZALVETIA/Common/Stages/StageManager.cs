using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.StagesBase;
using XLog;
using ZALVETIA.Common.Model.Events;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// Moves the game from stage to stage: the stage left is cancelled, the game is told the stage changed,
    /// then the new stage is entered. As a slot stage holder it gives the current stage when it is a machine's.
    /// </summary>
    public class StageManager : IStageManager, IStageHolder<ISlotStage>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StageManager));

        private readonly IEventAggregator _eventAggregator;
        private StageBase _currentStage;

        public StageManager(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public IStage CurrentStage => _currentStage;

        ISlotStage IStageHolder<ISlotStage>.CurrentStage => _currentStage as ISlotStage;

        public async Task GoToAsync(StageBase stage)
        {
            var previous = _currentStage;
            _currentStage = stage;
            previous?.Exit();
            Log.Info($"Stage {previous?.GetType().Name ?? "none"} -> {stage.GetType().Name}");
            _eventAggregator.SendMessage(new StageChangedEvent());
            await stage.EnterAsync();
        }
    }
}

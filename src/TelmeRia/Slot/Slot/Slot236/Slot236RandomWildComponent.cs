using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineTools;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot236.RandomWild;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// Random wilds of a regular spin: once the reels stop, the response's dynamic icons are handed
    /// to the regular-spin placement controller (the sumo walks them in, as Slot279's random wild
    /// controller does with the same controller), and the state machine goes on when it is done. The
    /// placed wilds and overlapping icons stay for the win lines and are cleared when the next
    /// request starts.
    /// </summary>
    internal class Slot236RandomWildComponent : SlotComponent
    {
        private readonly ReelEngineOverlappingIconsController _overlappingIconsController;
        private readonly ISlot236RandomWildPlacementController _placementController;
        private readonly IStageHolder _stageHolder;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot236RandomWildComponent(ReelEngineOverlappingIconsController overlappingIconsController,
            ISlot236RandomWildPlacementController placementController,
            IGameStateMachine stateMachine,
            ISpinStopFooter footer,
            IEventAggregator eventAggregator,
            IStageHolder stageHolder,
            IReelEngine reelEngine,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _overlappingIconsController = overlappingIconsController;
            _placementController = placementController;
            _stageHolder = stageHolder;
            _responseProvider = responseProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            GameStateMachine.MakeRequestToStopRegularSpin.AddSequenceLazyAnimation(CreatePlaceWildsAction);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.Entered += ClearWilds;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.MakeRequest.Entered -= ClearWilds;
            base.Unsubscribe();
        }

        private AbstractIntervalAction CreatePlaceWildsAction()
        {
            return new LazyTaskAction(() =>
            {
                var wilds = _responseProvider.Current.GetDynamicIconIndexes();
                if (wilds.Count == 0)
                    return Task.CompletedTask;
                return _placementController.PlaceAsync(wilds, _stageHolder.CurrentStage.StageCancellationToken);
            });
        }

        private void ClearWilds()
        {
            _placementController.Clear();
            _overlappingIconsController.Clear();
        }
    }
}

/*
 * Keeps the progress panels in step with the selected bet. When the bet changes, the component
 * reads the current BetId and asks the controller to write that bet's progress into both panel
 * groups. The controller applies the values immediately, with no animation.
 * Slot276ProgressiveInitComponent uses the same controller when the game first starts.
 */
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276ProgressiveByBetComponent : SlotComponent, IListener<BetChanged>
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly GameFeatureManager _featureManager;
        private readonly Slot276ProgressiveByBetController _progressiveByBetController;

        public Slot276ProgressiveByBetComponent(
            IEventAggregator eventAggregator,
            GameFeatureManager featureManager,
            Slot276ProgressiveByBetController progressiveByBetController)
        {
            _eventAggregator = eventAggregator;
            _featureManager = featureManager;
            _progressiveByBetController = progressiveByBetController;
        }

        public override void Subscribe()
        {
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
        }

        /// <summary>
        /// The message content is not used. The bet id is read from the feature manager at the
        /// moment the event is handled.
        /// </summary>
        public void Handle(BetChanged message)
        {
            _progressiveByBetController.UpdateProgress(_featureManager.BetId);
        }
    }

    public class Slot276ProgressiveByBetController
    {
        private readonly Slot276ProgressDataProvider _progressDataProvider;
        private readonly Slot276ProgressPanelsViewController _progressPanelsViewController;
        private readonly Slot276GravestonePanelsViewController _gravestonePanelsViewController;

        public Slot276ProgressiveByBetController(
            Slot276ProgressDataProvider progressDataProvider,
            Slot276ProgressPanelsViewController progressPanelsViewController,
            Slot276GravestonePanelsViewController gravestonePanelsViewController)
        {
            _progressDataProvider = progressDataProvider;
            _progressPanelsViewController = progressPanelsViewController;
            _gravestonePanelsViewController = gravestonePanelsViewController;
        }

        /// <summary>
        /// Takes the progress data from the latest spin response. If that bet has no entries, the
        /// model supplies five default items with value 1.
        /// </summary>
        public void UpdateProgress(int betId)
        {
            var progressItems = _progressDataProvider.GetData().GetProgressByBetId(betId);
            // Each item is written to both the progress panel and the gravestone panel of the same
            // progressId, so the two groups stay consistent.
            foreach (var progressItem in progressItems)
            {
                _progressPanelsViewController.SetProgress(progressItem.progressId, progressItem.value);
                _gravestonePanelsViewController.SetProgress(progressItem.progressId, progressItem.value);
            }
        }
    }
}

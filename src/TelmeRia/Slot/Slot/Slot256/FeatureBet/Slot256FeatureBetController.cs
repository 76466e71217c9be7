/*
 * Runs the feature-bet choice popup and owns the scene indicator for it. ShowSelectionPopupAsync
 * builds the popup, fills it with the bet manager's values, shows it and waits for the player's
 * pick, then publishes that pick as a FeatureBetEvents.Enable message. The indicator is built
 * lazily from the slot scene on first use of Indicator or EnableIndicatorEvents, so its scene
 * lookups run at that moment rather than in the constructor.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Slots.Common;
using Slots.Common.Helpers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot256.FeatureBet
{
    internal class Slot256FeatureBetController : IFeatureBetController
    {
        private readonly SlotUiControlFactory _controlFactory;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly SlotPopupController _popupController;
        private readonly Lazy<Slot256FeatureBetIndicator> _indicator;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly IEventAggregator _eventAggregator;
        public IFeatureBetIndicator Indicator => _indicator.Value;

        public Slot256FeatureBetController(SlotUiControlFactory controlFactory,
            ISlotSceneProvider sceneProvider,
            SlotPopupController popupController,
            FeatureBetFeatureManager betManager,
            IEventAggregator eventAggregator)
        {
            _controlFactory = controlFactory;
            _sceneProvider = sceneProvider;
            _popupController = popupController;
            _betManager = betManager;
            _eventAggregator = eventAggregator;
            // Deferred so the constructor touches no scene nodes; CreateIndicator runs once, on
            // first access.
            _indicator = new Lazy<Slot256FeatureBetIndicator>(CreateIndicator);
        }

        public void EnableIndicatorEvents(bool value)
        {
            _indicator.Value.EnableIndicatorEvents(value);
        }

        public async Task ShowSelectionPopupAsync(CancellationToken token)
        {
            // If the token is cancelled, the internal method throws before returning, so no Enable
            // message is sent.
            var ok = await ShowSelectionPopupInternalAsync(token);
            _eventAggregator.SendMessage(new FeatureBetEvents.Enable(ok));
        }

        private async Task<bool> ShowSelectionPopupInternalAsync(CancellationToken token)
        {
            var popup = await _controlFactory.CreateAndInitializeAsync<Slot256FeatureBetPopup>(token);
            token.ThrowIfCancellationRequested();
            // Bet values are converted to double in manager order; the popup needs at least two
            // and shows only the first two, index 0 on the disable item and index 1 on the enable
            // item.
            popup.SetFeatureBetValues(_betManager.FeatureBetValues.Select(i => (double) i.BetValue).ToList());
            _popupController.ShowAsyncV3(popup);
            var picked = await TaskHelpers.FromEvent<bool>(
                e => popup.Selected += e,
                e => popup.Selected -= e,
                token);

            token.ThrowIfCancellationRequested();
            popup.Close();
            return picked;
        }

        private Slot256FeatureBetIndicator CreateIndicator()
        {
            var rootNode = _sceneProvider.SlotScene.FindById<ControlNode>("feature_bet_indicator");
            var indicator = new Slot256FeatureBetIndicator(rootNode, rootNode.FindById<AbstractButtonNode>("fb_btn"));
            // The indicator starts from the manager's current bet id and total feature value.
            indicator.UpdateView(_betManager.BetId, _betManager.TotalFeatureValue);
            return indicator;
        }
    }
}

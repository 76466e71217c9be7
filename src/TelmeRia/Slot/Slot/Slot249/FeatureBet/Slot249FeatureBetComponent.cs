/*
 * Shows the Slot249 feature-bet selection popup when the indicator is pressed or when a
 * start-popup message arrives, and stores the chosen option as the bet manager's feature bet id.
 * Each showing creates a new popup filled with three things: the nonzero progressive ids, the
 * feature bet values scaled by the feature value, and the configured button texts. The popup
 * controller is built in Initialize and reused for every showing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Slots.Common;
using Monosyne.Components;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Slot.Slot249.Events;
using Monosyne.Scene.V3;
using System;
using Monosyne.Scene.V3.Widgets;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.Slot.Slot249.FeatureBet
{
    class Slot249FeatureBetComponent : FeatureBetComponent<Slot249FeatureBetIndicator>,
        IListener<Slot249StartFeatureBetPopupEvent>
    {
        private SlotPopupController _slotPopupController;
        /// <summary>
        /// Holds the most recently created popup; OnFeatureSelected unsubscribes from whichever
        /// popup this field refers to at that moment.
        /// </summary>
        Slot249FeatureBetPopup _popup;   

        private readonly Slot249CustomConfig _customConfig;

        public Slot249FeatureBetComponent(IConditionProvider conditionProvider, 
            Slot249CustomConfig customConfig) : base(conditionProvider)
        {           
            _customConfig = customConfig;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }        

        protected override void OnIndicatorPressed()
        {
            // The task is not awaited, so the press handler returns while the popup is still
            // opening.
            ShowBetSelectionPopupAsync();
        }

        protected override Slot249FeatureBetIndicator CreateFeatureBetIndicator()
        {            
            var node = MachineEnvironment.SlotScene.FindById<AbstractNode>("feature_bet_indicator");
            var btnNode = node.FindById<Monosyne.Scene.V3.Widgets.AbstractButtonNode>("fb_btn");
            // No indicator text node is passed, because the Slot249 indicator changes its view
            // through a state-machine event instead.
            return new Slot249FeatureBetIndicator(node, btnNode, null);            
        }

        private async Task ShowBetSelectionPopupAsync()
        {
            _popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot249FeatureBetPopup>(_customConfig.ButtonMultiplierList);

            // Progressive ids other than 0, in response order. Every button prints these as its
            // multipliers.
            var progList = CurrentResponse.ProgressiveStates.Where(i => i.id != 0).Select(i => i.id).ToList();

            // Sorted by reel count, so button i matches the option with the i-th fewest reels. A
            // bet value of 2 with a feature value of 50 shows as 100.
            var betValues = BetManager.FeatureBetValues.OrderBy(i=> i.Reels.Count).Select(i => i.BetValue * BetManager.FeatureValue).ToList();

            _popup.SetFeatureBetValuesAndMultipliers(progList, betValues, _customConfig.ButtonMultiplierList.ButtonMultiplierList);
            // Subscribed before the popup is shown and removed by the handler on the first
            // selection.
            _popup.Selected += OnFeatureSelected;
            await _slotPopupController.ShowAsyncV3(_popup);                    
        }

        private void OnFeatureSelected(int id)
        {
            _popup.Selected -= OnFeatureSelected;           
            BetManager.FeatureBetId = id;
        }

        public void Handle(Slot249StartFeatureBetPopupEvent message)
        {
            ShowBetSelectionPopupAsync();
        }
    }
}

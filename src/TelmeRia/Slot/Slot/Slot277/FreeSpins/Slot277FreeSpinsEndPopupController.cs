/*
 * Extends the shared free-spins end popup with denomination-indicator details. The base
 * customization always runs first. The extra step runs only when the
 * "IsDenominationIndicatorActive" condition holds. It fills the lose and win counters from the
 * current spin response's first count feature, falling back to a config default. It also switches
 * the popup to the state configured for the free-spin mode carried by the popup's data.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Slot.Slot.Slot277.FreeSpins.Popups;
using Slots.Common.FreeSpins.Popups;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsEndPopupController : FreeSpinsEndPopupController<Slot277EndFreeSpinsPopup>
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly ICondition _denominationIndicatorActiveCondition;

        public Slot277FreeSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, 
                                                  IResponseProvider<SpinResponse> responseProvider,
                                                  IStageHolder stageHolder,
                                                  IConditionProvider conditionProvider, 
                                                  Slot277FreeSpinsConfig freeSpinsConfig,
                                                  EndFreeSpinDto freeSpinDto) : 
            base(slotUiControlFactory, stageHolder, freeSpinDto)
        {
            _responseProvider = responseProvider;
            _freeSpinsConfig = freeSpinsConfig;
            // The condition is fetched once here and evaluated on each customization, so its value
            // can change between popups.
            _denominationIndicatorActiveCondition = conditionProvider.GetCondition<ICondition>("IsDenominationIndicatorActive");
        }

        protected override void CustomizePopup(Slot277EndFreeSpinsPopup popup)
        {
            base.CustomizePopup(popup);
            if(_denominationIndicatorActiveCondition.IsSatisfied())
            {
                // With no current response, or no count feature in it, this is null and both
                // counters fall back to DefaultFreeSpinCounterValue. For example, a feature with
                // count 5 sets both counters to 5.
                var countFeatureItem = _responseProvider.Current?.GetCountFeatures().FirstOrDefault();
                // First throws InvalidOperationException if no configured type matches the popup
                // data's mode id.
                var currentFreeSpinType = _freeSpinsConfig.FreeSpinsTypes
                    .First(i => i.FreeSpinsType == FreeSpinDto?.FreeSpinModeId);
            
                popup.UpdateLoseFreeSpinCounter(countFeatureItem?.count ?? _freeSpinsConfig.DefaultFreeSpinCounterValue);
                popup.UpdateWinFreeSpinCounter(countFeatureItem?.count ?? _freeSpinsConfig.DefaultFreeSpinCounterValue);

                popup.UpdateFreeSpinModeState(currentFreeSpinType.EndFreeSpinsPopupState);
            }
            
        }
    }
}

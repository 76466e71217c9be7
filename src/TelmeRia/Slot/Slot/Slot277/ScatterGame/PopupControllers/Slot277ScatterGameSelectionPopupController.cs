/*
 * Binds the generic selection-popup controller to its two popup layouts, the common scatter
 * selector and the super scatter selector, so each can be created by type from the controller
 * factory. Both pass the same dependencies straight through, including a Slot277ScatterGameConfig
 * that the intro controllers do not take.
 */
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Scatter;
using Slots.Common;
using Slots.Common.Controllers;
using Slots.Common.Controllers.SlotUiControls.Popups;
using Slots.Common.StagesBase;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.PopupControllers
{
  /// <summary>
  /// Uses Slot277ScatterGameSelectionPopup, whose scene holds the selectable item buttons, each
  /// with a multiplier text.
  /// </summary>
  public class Slot277ScatterGameSelectionPopupController : Slot277ScatterGameSelectionPopupController<Popups.Slot277ScatterGameSelectionPopup>
  {
    public Slot277ScatterGameSelectionPopupController(IStageHolder stageHolder, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SlotUiControlFactory slotUiControlFactory, Slot277ScatterGameDataProvider scatterDataProvider, Slot277ScatterGameConfig scatterConfig, Slot277ScatterGamePopupDto scatterGamePopupDto) : base(stageHolder, eventAggregator, responseProvider, slotUiControlFactory, scatterDataProvider, scatterConfig, scatterGamePopupDto) { }
  }

  /// <summary>
  /// Uses the super variant, which also fills its spins and wins counters from the DTO's super
  /// free-spins data.
  /// </summary>
  public class Slot277SuperScatterGameSelectionPopupController : Slot277ScatterGameSelectionPopupController<Popups.Slot277SuperScatterGameSelectionPopup>
  {
    public Slot277SuperScatterGameSelectionPopupController(IStageHolder stageHolder, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SlotUiControlFactory slotUiControlFactory, Slot277ScatterGameDataProvider scatterDataProvider, Slot277ScatterGameConfig scatterConfig, Slot277ScatterGamePopupDto scatterGamePopupDto) : base(stageHolder, eventAggregator, responseProvider, slotUiControlFactory, scatterDataProvider, scatterConfig, scatterGamePopupDto) { }
  }
}

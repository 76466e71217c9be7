/*
 * Drives the Slot 277 scatter-game intro popup. Two concrete controllers fix the popup type,
 * normal or super, and share one generic flow. Initialization creates the popup through the UI
 * factory and feeds it the DTO. On start, the controller shows the popup modally and waits for the
 * start button. It then awaits the scatter data provider with selection 0, closes the popup,
 * publishes a free-spins Started message and completes. A back navigation while the popup is open
 * publishes SlotCanceled instead.
 */
using ZALVETIA.Common.UserInterface.Popups;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Slots.Common.Controllers;
using Slots.Common.StagesBase;
using System;
using System.Threading.Tasks;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.PopupControllers
{
  public class Slot277ScatterGamePopupController : Slot277ScatterGamePopupController<Popups.Slot277ScatterGamePopup>
  {
    public Slot277ScatterGamePopupController(IStageHolder stageHolder, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SlotUiControlFactory slotUiControlFactory, Slot277ScatterGameDataProvider scatterDataProvider, Slot277ScatterGamePopupDto scatterGamePopupDto) : base(stageHolder, eventAggregator, responseProvider, slotUiControlFactory, scatterDataProvider, scatterGamePopupDto) { }
  }

  public class Slot277SuperScatterGamePopupController : Slot277ScatterGamePopupController<Popups.Slot277SuperScatterGamePopup>
  {
    public Slot277SuperScatterGamePopupController(IStageHolder stageHolder, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SlotUiControlFactory slotUiControlFactory, Slot277ScatterGameDataProvider scatterDataProvider, Slot277ScatterGamePopupDto scatterGamePopupDto) : base(stageHolder, eventAggregator, responseProvider, slotUiControlFactory, scatterDataProvider, scatterGamePopupDto) { }
  }

  public class Slot277ScatterGamePopupController<TPopup> : ControllerWithResultBase where TPopup : Popups.Slot277ScatterGamePopup
  {
    /// <summary>
    /// The popup has only a start button and offers no choice, so this fixed index is what the data
    /// provider receives.
    /// </summary>
    private const int ScatterPopupDefaultSelection = 0;

    private readonly IStageHolder _stageHolder;
    private readonly IEventAggregator _eventAggregator;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly SlotUiControlFactory _slotUiControlFactory;
    private readonly Slot277ScatterGameDataProvider _scatterDataProvider;
    protected readonly Slot277ScatterGamePopupDto _scatterGamePopupDto;

    /// <summary>
    /// Stays null if popup creation is cancelled; OnStart then returns at once and OnDispose skips
    /// it.
    /// </summary>
    protected Popups.Slot277ScatterGamePopup _popup;

    public Slot277ScatterGamePopupController(IStageHolder stageHolder, IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider, SlotUiControlFactory slotUiControlFactory, Slot277ScatterGameDataProvider scatterDataProvider, Slot277ScatterGamePopupDto scatterGamePopupDto)
    {
      _stageHolder = stageHolder;
      _eventAggregator = eventAggregator;
      _responseProvider = responseProvider;
      _slotUiControlFactory = slotUiControlFactory;
      _scatterDataProvider = scatterDataProvider;
      _scatterGamePopupDto = scatterGamePopupDto;
    }

    protected override async Task OnInitializeAsync()
    {
      // Uses the current stage's token, so leaving the stage cancels popup creation; the
      // cancellation is caught and _popup is left unset.
      var token = _stageHolder.CurrentStage.StageCancellationToken;

      try
      {
        _popup = await _slotUiControlFactory.CreateAndInitializeAsync<TPopup>(token);
        _popup.Initialize(_scatterGamePopupDto);
      }
      catch (OperationCanceledException e) { }
    }

    protected override async void OnStart()
    {
      try
      {
        if (_popup == null)
          return;

        var stage = _stageHolder.CurrentStage;
        var token = stage.StageCancellationToken;
        // Not awaited here, so the flow can wait on the button while the popup is visible; it is
        // awaited only after Close, once the modal has finished.
        var popupShowTask = stage.Screen.ShowModalPopupV3Async(_popup, token);

        // Hooked only after the show begins, and removed either after the modal ends or inside
        // CancelSlot itself.
        _popup.OnNavigatedBack += CancelSlot;
        await _popup.WaitStartButtonPress();
        await _scatterDataProvider.GetDataAsync(ScatterPopupDefaultSelection, token);

        _popup.Close();

        await popupShowTask;
        _popup.OnNavigatedBack -= CancelSlot;

        // The counts come from the current spin response, read after the data call has finished.
        _eventAggregator.SendMessage(new Started(_responseProvider.Current.CurrentFreeSpins, _responseProvider.Current.TotalFreeSpins, _responseProvider.Current.FreeSpinsAmount, _responseProvider.Current.freeSpinModeId), null);

        // Resolves the controller's Result, which the open-popup worker awaits before disposing
        // the controller.
        Complete(Unit.Nothing);
      }
      catch (OperationCanceledException e) { }
    }

    private void CancelSlot()
    {
      // Unsubscribing first means a second back event cannot publish SlotCanceled again.
      _popup.OnNavigatedBack -= CancelSlot;
      _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
    }

    protected override void OnStop() { }

    protected override void OnDispose()
    {
      _popup?.Dispose();
    }
  }
}

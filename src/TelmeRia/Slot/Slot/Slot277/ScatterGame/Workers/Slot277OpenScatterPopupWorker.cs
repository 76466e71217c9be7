/*
 * Workers that open one scatter-game popup and wait for it to finish. Four named subclasses bind
 * the generic worker to the intro, selection, super intro and super selection controllers. The
 * generic worker takes the popup DTO from the data provider and builds the controller through the
 * factory with that DTO. It then starts the controller, awaits its Result, and disposes it when
 * the block ends.
 */
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne;
using Slots.Common.Controllers;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame.Workers
{
  public class Slot277OpenScatterPopupWorker : Slot277OpenScatterPopupWorker<PopupControllers.Slot277ScatterGamePopupController>
  {
    public Slot277OpenScatterPopupWorker(IControllerFactory controllerFactory, Slot277ScatterGamePopupDataProvider popupDataProvider)
      : base(controllerFactory, popupDataProvider)
    {
    }
  }

  public class Slot277OpenScatterSelelectionPopupWorker : Slot277OpenScatterPopupWorker<PopupControllers.Slot277ScatterGameSelectionPopupController>
  {
    public Slot277OpenScatterSelelectionPopupWorker(IControllerFactory controllerFactory,
      Slot277ScatterGamePopupDataProvider popupDataProvider)
      : base(controllerFactory, popupDataProvider)
    {
    }
  }

  public class Slot277OpenSuperScatterPopupWorker : Slot277OpenScatterPopupWorker<PopupControllers.Slot277SuperScatterGamePopupController>
  {
    public Slot277OpenSuperScatterPopupWorker(IControllerFactory controllerFactory,
      Slot277ScatterGamePopupDataProvider popupDataProvider)
      : base(controllerFactory, popupDataProvider)
    {
    }
  }

  public class Slot277OpenSuperScatterSelectionPopupWorker : Slot277OpenScatterPopupWorker<PopupControllers.Slot277SuperScatterGameSelectionPopupController>
  {
    public Slot277OpenSuperScatterSelectionPopupWorker(IControllerFactory controllerFactory,
      Slot277ScatterGamePopupDataProvider popupDataProvider)
      : base(controllerFactory, popupDataProvider)
    {
    }
  }

	public class Slot277OpenScatterPopupWorker<TController> : IWorker where TController : ControllerWithResultBase
  {
    private readonly IControllerFactory _controllerFactory;
    private readonly Slot277ScatterGamePopupDataProvider _popupDataProvider;

    public Slot277OpenScatterPopupWorker(IControllerFactory controllerFactory, Slot277ScatterGamePopupDataProvider popupDataProvider)
    {
      this._controllerFactory = controllerFactory;
      this._popupDataProvider = popupDataProvider;
    }

    public async Task DoWorkAsync(CancellationToken token)
    {
      // The DTO is fetched synchronously and handed to the factory, so the controller is built
      // with it.
      var popupData = _popupDataProvider.GetData();

      using (var popupController = await _controllerFactory.CreateEx<TController, Slot277ScatterGamePopupDto>(
        popupData).BuildAsync())
      {
        // The token is checked only here, after building; on cancellation the controller is
        // disposed without being started, and the token is not passed on to the controller.
        if (token.IsCancellationRequested)
          return;

        popupController.Start();
        // Result completes when the controller calls Complete; the using block then disposes the
        // controller, which in turn disposes its popup.
        await popupController.Result;
      }
    }
  }
}

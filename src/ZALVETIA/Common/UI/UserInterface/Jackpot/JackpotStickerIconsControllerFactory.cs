/*
 * Lazily creates a sticker icons controller from the supplied delegate and returns that same
 * instance on later calls until Reset clears it.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
  public class JackpotStickerIconsControllerFactory
  {
    private readonly Func<IJackpotStickerIconsController> _controllerFactory;
    private IJackpotStickerIconsController _jackpotStickerIconsController;

    public JackpotStickerIconsControllerFactory(Func<IJackpotStickerIconsController> controllerFactory)
    {
      _controllerFactory = controllerFactory;
    }

    public IJackpotStickerIconsController GetJackpotStickerIconsController()
    {
      // The delegate runs only when nothing is cached. If it returns null, the next call invokes
      // it again.
      return _jackpotStickerIconsController ?? (_jackpotStickerIconsController = _controllerFactory.Invoke());
    }

    public void Reset()
    {
      _jackpotStickerIconsController = null;
    }
  }
}

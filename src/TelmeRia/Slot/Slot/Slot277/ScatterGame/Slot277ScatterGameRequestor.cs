/*
 * Sends the scatter mini-game bonus request for a given selection and converts the reply. The game
 * service's BonusAsync call is wrapped in the request facade's CallAndRepeatWhileFails, together
 * with the caller's token. The returned ScatterMiniGameMessage is then converted to a
 * ScatterResponse.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame
{
  public class Slot277ScatterGameRequestor
  {
    private readonly IGameService _gameService;
    private readonly ISlotRequestFacade _requestFacade;
    private readonly GameInfo _gameInfo;
    private readonly ResponseConverter _respConverter;

    public Slot277ScatterGameRequestor(IGameService gameService, ISlotRequestFacade requestFacade, GameInfo gameInfo, ResponseConverter respConverter)
    {
      this._gameService = gameService;
      this._requestFacade = requestFacade;
      this._gameInfo = gameInfo;
      this._respConverter = respConverter;
    }

    public async Task<ScatterResponse> DoScatterGameRequestAsync(int selection, CancellationToken token)
    {
      // The call is passed as a lambda so the facade can issue it again; it carries the game's
      // sub-type id, the Play action and no cheat.
      var scatterGameMessage = 
        await this._requestFacade.CallAndRepeatWhileFails(()=>this._gameService.BonusAsync<ScatterMiniGameMessage>(selection, this._gameInfo.gameSubTypeId, BonusAction.Play, ApiRequest.Cheat.None), token);
      return this._respConverter.Convert<ScatterMiniGameMessage, ScatterResponse>(scatterGameMessage);
    }
  }
}

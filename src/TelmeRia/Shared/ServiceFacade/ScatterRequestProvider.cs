/*
 * Fetches a scatter mini-game result by sending a bonus request through the game service and
 * letting the request facade handle retries. Both collaborators are fixed at construction, so a
 * later SetRequestFacade on the factory does not reach an existing provider.
 */
using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Models;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.ServiceFacade
{
    public class ScatterRequestProvider<TResponse, TRequestParams> : IMachineRequestProvider<TResponse, TRequestParams> where TResponse : ScatterMiniGameMessage where TRequestParams : ScatterRequestParams
    {
        /// <summary>
        /// Protected and readonly, so overrides of the virtual MakeRequestAsync can reuse both
        /// collaborators but not replace them.
        /// </summary>
        protected readonly IGameService GameService;
        /// <summary>
        /// If the factory held no facade when it built this provider, this is null and the first
        /// request throws.
        /// </summary>
        protected readonly ISlotRequestFacade SlotRequestFacade;

        public ScatterRequestProvider(IGameService gameService, ISlotRequestFacade requestFacade)
        {
            GameService = gameService;
            SlotRequestFacade = requestFacade;
        }

        /// <summary>
        /// Repeats the bonus call through the request facade while it fails; only selection and
        /// game subtype are sent, with cheats off.
        /// </summary>
        public virtual async Task<TResponse> MakeRequestAsync(TRequestParams requestParams, CancellationToken token)
        {
            // The token goes only to the facade; each BonusAsync attempt itself gets no token.
            return await SlotRequestFacade.CallAndRepeatWhileFails(() =>
                GameService.BonusAsync<TResponse>(requestParams.Selection,
                    requestParams.GameSubTypeId, BonusAction.GetResult, ApiRequest.Cheat.Off), token);
        }
    }
}

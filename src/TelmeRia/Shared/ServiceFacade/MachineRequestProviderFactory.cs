/*
 * Creates scatter request providers from the game service and a request facade that is set
 * separately, and defines the event that carries a machine response.
 */
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;

namespace TelmeRia.Shared.ServiceFacade
{
    public class MachineRequestProviderFactory : IMachineRequestProviderFactory
    {
        private readonly IGameService _gameService;
        private ISlotRequestFacade _slotRequestFacade;

        public MachineRequestProviderFactory(IGameService gameService)
        {
            _gameService = gameService;
        }

        /// <summary>
        /// Must be called before GetScatterProvider; until then each new provider is given a null
        /// facade.
        /// </summary>
        public void SetRequestFacade(ISlotRequestFacade requestFacade)
        {
            _slotRequestFacade = requestFacade;
        }

        public IMachineRequestProvider<TScatterResponse, TRequestParams> GetScatterProvider<TScatterResponse, TRequestParams>() 
            where TScatterResponse : ScatterMiniGameMessage
            where TRequestParams : ScatterRequestParams
        {
            // A new provider is built on every call with the facade current at that moment.
            return new ScatterRequestProvider<TScatterResponse, TRequestParams>(_gameService, _slotRequestFacade);
        }
    }

    public class MachineResponseEvent<TResponse>
    {
        public TResponse Response { get; }

        public MachineResponseEvent(TResponse response) {Response = response;}
    }
}

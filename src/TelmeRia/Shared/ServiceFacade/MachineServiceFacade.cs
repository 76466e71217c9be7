/*
 * Performs a scatter request end to end: a provider from the request provider factory sends it,
 * the network message is converted to the internal DTO, a MachineResponseEvent carrying the DTO is
 * published, and the DTO is returned. The shorter overload fixes the request parameter type to
 * ScatterRequestParams.
 */
using Slots.Common;
using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.ServiceFacade
{
    public class MachineServiceFacade : IMachineServiceFacade
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IMachineRequestProviderFactory _requestProviderFactory;
        private readonly IProviderFactory _providerFactory;

        public MachineServiceFacade(IEventAggregator eventAggregator, IMachineRequestProviderFactory requestProviderFactory, IProviderFactory responseConverter)
        {
            _eventAggregator = eventAggregator;
            _requestProviderFactory = requestProviderFactory;
            _providerFactory = responseConverter;
        }
        
        public async Task<TScatterResponseDto> GetScatterAsync<TScatterResponse, TScatterResponseDto, TRequestParams>(TRequestParams requestParams, CancellationToken token) 
            where TScatterResponse : ScatterMiniGameMessage
            where TScatterResponseDto : Core.ReelNetAPI.ScatterResponse
            where TRequestParams : ScatterRequestParams
        {
            var scatterRequestProvider = _requestProviderFactory.GetScatterProvider<TScatterResponse, TRequestParams>();
            // The token reaches only the network request; if the request throws, nothing is
            // converted or published.
            var networkResponse = await scatterRequestProvider.MakeRequestAsync(requestParams, token);
            // Conversion uses a provider looked up by the pair of network message type and DTO
            // type.
            var internalResponse = _providerFactory.GetProvider<TScatterResponse, TScatterResponseDto>().ConvertObject(networkResponse);

            // The event is closed over the concrete DTO type and is sent before the caller's task
            // completes.
            _eventAggregator.SendMessage(new MachineResponseEvent<TScatterResponseDto>(internalResponse));

            return internalResponse;
        }

        public Task<TScatterResponseDto> GetScatterAsync<TScatterResponse, TScatterResponseDto>(ScatterRequestParams requestParams, CancellationToken token)
            where TScatterResponse : ScatterMiniGameMessage
            where TScatterResponseDto : Core.ReelNetAPI.ScatterResponse
        {
            // Forwards with TRequestParams set to ScatterRequestParams.
            return GetScatterAsync<TScatterResponse, TScatterResponseDto, ScatterRequestParams>(requestParams, token);
        }
    }
}

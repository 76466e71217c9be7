/*
 * Fetches scatter mini-game results, pairing a message type derived from ScatterMiniGameMessage
 * with a DTO type derived from ScatterResponse. The overload with three type arguments also fixes
 * the request parameter type.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.ServiceFacade
{
    public interface IMachineServiceFacade
    {
        Task<TScatterResponseDto> GetScatterAsync<TScatterResponse, TScatterResponseDto, TRequestParams>(
            TRequestParams requestParams, CancellationToken token)
            where TScatterResponse : Slots.Common.API.Model.Machine.ScatterMiniGameMessage
            where TScatterResponseDto : ScatterResponse
            where TRequestParams : ScatterRequestParams;
        
        /// <summary>
        /// This overload takes plain ScatterRequestParams. TScatterResponse appears in no
        /// parameter, so C# cannot infer it, and callers of either overload must write every type
        /// argument explicitly.
        /// </summary>
        Task<TScatterResponseDto> GetScatterAsync<TScatterResponse, TScatterResponseDto>(
            ScatterRequestParams requestParams, CancellationToken token)
            where TScatterResponse : Slots.Common.API.Model.Machine.ScatterMiniGameMessage
            where TScatterResponseDto : ScatterResponse;
    }
}

using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.ServiceFacade;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.ScatterGame
{
    /// <summary>
    /// Sends a machine's scatter request through its service facade (the game service's bonus call): the
    /// caller sets the request up, the answer comes back converted to the machine's scatter response.
    /// </summary>
    public class ApiRequestHelper
    {
        private readonly MachineEnvironment _environment;

        public ApiRequestHelper(MachineEnvironment environment)
        {
            _environment = environment;
        }

        public Task<T> SpinData<T>(Action<AbstractScatterApiRequest> setUp) where T : ScatterResponse
        {
            var request = new ScatterApiRequest { GameSubTypeId = _environment.GameInfo.gameSubTypeId };
            setUp(request);
            return _environment.ServiceFacade.GetScatterAsync<ScatterMiniGameMessage, T>(
                new ScatterRequestParams(request.Selection, request.LinesCount, request.BetId, request.BetFeatureValue, request.GameSubTypeId),
                _environment.CancellationTokenSource.Token);
        }

        private class ScatterApiRequest : AbstractScatterApiRequest
        {
        }
    }
}

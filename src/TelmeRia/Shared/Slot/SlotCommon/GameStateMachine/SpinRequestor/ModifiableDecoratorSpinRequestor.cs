/*
 * A decorator over another spin requestor. It lets a response modifier change each non-null
 * response in place before the response is returned.
 */
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReponseModifiers;

namespace TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor
{
    public class ModifiableDecoratorSpinRequestor : ISpinRequestor<SpinResponse>
    {
        private readonly ISpinRequestor<SpinResponse> _spinRequestor;
        private readonly IResponseModifier<SpinResponse> _responseModifier;
        private readonly IResponseProvider<SpinResponse> _provider;

        public ModifiableDecoratorSpinRequestor(ISpinRequestor<SpinResponse> spinRequestor, IResponseModifier<SpinResponse> responseModifier, IResponseProvider<SpinResponse> provider)
        {
            _spinRequestor = spinRequestor;
            _responseModifier = responseModifier;
            _provider = provider;
        }

        public async Task<SpinResponse> DoRequest()
        {
            SpinResponse response;
            response = await _spinRequestor.DoRequest();
            if (response != null)
            {
                // Current is read only after the inner request completes and is passed as the
                // modifier's second argument. A null response skips modification and is returned
                // as it is.
                _responseModifier.Modify(response, _provider.Current);
            }
            return response;
        }
    }
}

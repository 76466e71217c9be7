/*
 * Asynchronously obtains one spin response of the machine's response type.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
    public interface ISpinRequestor<TResponse> where TResponse : SpinResponse
    {
        Task<TResponse> DoRequest();
    }
}

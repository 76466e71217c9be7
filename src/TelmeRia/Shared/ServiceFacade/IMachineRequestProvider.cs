/*
 * Declares machine request providers that return TResponse as a task, one without request
 * parameters and one with them. The contravariant in lets a provider for base parameters stand in
 * for derived ones.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.ServiceFacade
{
    public interface IMachineRequestProvider<TResponse>
    {
        Task<TResponse> MakeRequestAsync(CancellationToken token);
    }

    
    public interface IMachineRequestProvider<TResponse, in TRequestParams>
    {
        Task<TResponse> MakeRequestAsync(TRequestParams requestParams, CancellationToken token);
    }
}

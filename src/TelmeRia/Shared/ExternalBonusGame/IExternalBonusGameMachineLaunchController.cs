/*
 * Runs external bonus processing as a task that takes a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.ExternalBonusGame
{
    public interface IExternalBonusGameMachineLaunchController
    {
        Task ProcessBonusAsync(CancellationToken token);
    }
}

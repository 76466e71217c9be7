/*
 * Hides the inherited Response with a StartGameResponse-typed one, using the new modifier.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IStartGameResponseProvider : IResponseProvider<SpinResponse>
    {
        new StartGameResponse Response { get; }
    }
}

/*
 * Exposes several game configs as a read-only IGameConfig list.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiGameConfig
    {
        IReadOnlyList<IGameConfig> GameConfigs { get; }
    }
}

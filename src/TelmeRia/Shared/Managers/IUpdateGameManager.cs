/*
 * Declares a holder of the GameFeatureManager and a disposable source of BetUpdated events
 * carrying feature models.
 */
using TelmeRia.Core.ReelNetAPI;
using System;
using System.Collections.Generic;

namespace TelmeRia.Shared.Managers
{
    public interface IBetManagerProvider
    {
        GameFeatureManager BetManager { get; }
    }

    public interface IBetUpdateManager : IDisposable
    {
        event Action<IEnumerable<GameFeatureModel>> BetUpdated;
    }
}

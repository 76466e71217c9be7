/*
 * Exposes several reels configs as a read-only collection of IReelsConfig.
 */
using System.Collections.ObjectModel;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiReelsConfigs
    {
        ReadOnlyCollection<IReelsConfig> ReelsConfigs { get; }
    }
}

/*
 * Exposes the read-only list of MultiEngineReelMapping entries for a multi-engine slot.
 */
using System.Collections.Generic;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiEngineReelMapping
    {
        IReadOnlyList<MultiEngineReelMapping> ReelMappings { get; }
    }
}

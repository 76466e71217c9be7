/*
 * Exposes a read-only list of IIconEnumerator instances for multi-engine slots.
 */
using System.Collections.Generic;
using ReelsEngine;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiEngineIconEnumerators
    {
        IReadOnlyList<IIconEnumerator> IconEnumerators { get; }
    }
}

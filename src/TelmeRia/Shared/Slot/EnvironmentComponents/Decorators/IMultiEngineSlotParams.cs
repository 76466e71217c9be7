/*
 * Exposes graphics slot params and line models for multi-engine slots, each as a read-only list.
 */
using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiEngineSlotParams
    {
        IReadOnlyList<IGraphicsSlotParams> Params { get; }

        IReadOnlyList<ILineModel> MultiLineModels { get; }
    }
}

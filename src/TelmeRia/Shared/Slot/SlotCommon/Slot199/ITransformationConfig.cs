/*
 * Read-only mappings from icon ids to transformation icons and icon types, plus a static icon
 * height.
 */
using System.Collections.Generic;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot199
{
    public interface ITransformationConfig
    {
        IReadOnlyDictionary<int, int> TransformationIconsMapping { get; }
        IReadOnlyDictionary<int, int> TransformationIconsTypeMapping { get; }
        int StaticIconHeight { get; }
    }
}

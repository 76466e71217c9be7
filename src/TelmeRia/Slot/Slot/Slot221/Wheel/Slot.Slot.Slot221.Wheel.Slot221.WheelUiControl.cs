/*
 * Wheel popup control that relies entirely on WheelUiControlBase, plus a plain holder for a
 * sector's display index, prize id and sub-sector list.
 */
namespace TelmeRia.Slot.Slot.Slot221.Wheel
{
    using System.Collections.Generic;
    using TelmeRia.Slot.Wheel;
    using TelmeRia.Shared.Slot.Wheel;
    using TelmeRia.Slot.Wheel.CustomConfig;
    using JetBrains.Annotations;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Slots.Common.Scene.Resources.Slot;

    [SlotResource("slot/popups/wheel/scene.object")]
    public class Slot221WheelUiControl : WheelUiControlBase
    {
        public Slot221WheelUiControl([NotNull] AbstractNode rootNode)
            : base(rootNode)
        { }
    }

    public class WheelCellSectorItemInfoBase
    {
        public int DisplayIndex { get; set; }

        public int PrizeId { get; set; }

        public IList<WheelCellSectorItemInfo> SubSectors { get; set; }
    }
}

/*
 * Fixes the Slot256 layout at 3 lines by 5 reels, with scene version V3 and footer type 3.
 */
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class Slot256SlotParams : SeparatedResourceSlotParams
    {
        public Slot256SlotParams()
        {
            LineCount = 3;
            ReelCount = 5;
            SceneVersion = SceneVersion.V3;
            FooterType = FooterType.Type3;
        }
    }
}

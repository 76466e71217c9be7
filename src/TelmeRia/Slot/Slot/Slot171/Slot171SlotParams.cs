/*
 * Fixed machine parameters for this slot: a 5-reel, 4-line grid on V2 scenes, with scatter icons
 * built from the constant list of scatter icon ids.
 */
using System.Linq;
using ContentSystem.Scenes;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot171
{
    internal class Slot171SlotParams : SeparatedResourceSlotParams
    {
        public Slot171SlotParams()
        {
            LineCount = 4;
            ReelCount = 5;
            ScatterIcons = Slot171Constants.ScatterIconIds.Select(i => new ReelsEngine.IconDescr(i)).ToList();
            SceneVersion = SceneVersion.V2;
        }
    }
}

using System.Linq;
using TelmeRia.Slot.SlotCommon;
using ContentSystem.Scenes;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot236
{
    /// <summary>
    /// Slot 236's params: a V3 scene whose sumo icons are tall, full-reel super symbols one reel
    /// wide (their win is read on line 0, as in Slot144's params), drawn by the symbol icon model.
    /// </summary>
    internal class Slot236SlotParams : SeparatedResourceSlotParams
    {
        public Slot236SlotParams(ISlot236Config config)
        {
            SceneVersion = SceneVersion.V3;
            SuperSymbols = config.SumoIconIds.Select(id => new Symbol(id, LineCount, 1)).ToList();
        }
    }
}

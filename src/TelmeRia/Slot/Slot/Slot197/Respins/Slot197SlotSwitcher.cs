/*
 * Sets up switching between the regular slot node and the respin slot node, each paired with its
 * reel engines. It replaces the base setup with two activation controllers.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot190.SlotSwitch;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    public class Slot197SlotSwitcher : Slot190SlotSwitcher
    {
        /// <summary>
        /// ctor
        /// </summary>
        public Slot197SlotSwitcher(
            IReadOnlyList<ReelEngine> reelEngines,
            Monosyne.Components.GameComponent slotScene, 
            int regularSlotIndex, 
            int respinSlotIndex, 
            int regularSlotMode,
            int respinSlotMode,
            IReadOnlyList<int> respinEngineIndexes) :
            
            base(reelEngines, slotScene, regularSlotIndex, respinSlotIndex, regularSlotMode, respinSlotMode, respinEngineIndexes)
        {
            
        }

        public override void Initialize()
        {
            // Both nodes are found by formatting SlotNamePattern with the slot index.
            var regularSlot = SlotScene.FindById<AbstractNode>(string.Format(SlotNamePattern, RegularSlotIndex));
            var respinsSlot = SlotScene.FindById<AbstractNode>(string.Format(SlotNamePattern, RespinSlotIndex));

            // Regular mode drives only the engine at RegularSlotIndex, with states "default" and
            // "hide". Respin mode drives every engine listed in RespinEngineIndexes, with "show"
            // and "hide".
            ActivationControllers.Add(new SlotActivationController(RegularSlotMode, regularSlot.GetArray(), ReelEngines[RegularSlotIndex].GetArray(), "default", "hide"));
            ActivationControllers.Add(new SlotActivationController(RespinSlotMode, respinsSlot.GetArray(), RespinEngineIndexes.Select(i => ReelEngines[i]).ToList(), "show", "hide"));
        }
    }
}

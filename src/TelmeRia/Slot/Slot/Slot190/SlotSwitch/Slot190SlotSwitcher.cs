/*
 * Registers the regular slot's and the respin slot's activation controllers with the base
 * switcher. Initialize looks up the scene nodes named after both slot indexes and must run before
 * any switch. The regular controller drives the single engine at RegularSlotIndex. The respin
 * controller drives every engine listed in RespinEngineIndexes, paired with its own mode value.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot190.SlotSwitch
{
    public class Slot190SlotSwitcher : SlotSwitcherBase
    {
        protected const string SlotNamePattern = "slot_{0}";

        protected readonly GameComponent SlotScene;
        protected readonly int RegularSlotIndex;
        protected readonly int RespinSlotIndex;
        protected readonly int RegularSlotMode;
        protected readonly int RespinSlotMode;
        protected readonly IReadOnlyList<ReelEngine> ReelEngines;
        protected readonly IReadOnlyList<int> RespinEngineIndexes;

        public Slot190SlotSwitcher(IReadOnlyList<ReelEngine> reelEngines, GameComponent slotScene,
            int regularSlotIndex, int respinSlotIndex, int regularSlotMode, int respinSlotMode, IReadOnlyList<int> respinEngineIndexes)
        {
            ReelEngines = reelEngines;
            SlotScene = slotScene;
            RegularSlotIndex = regularSlotIndex;
            RespinSlotIndex = respinSlotIndex;
            RegularSlotMode = regularSlotMode;
            RespinSlotMode = respinSlotMode;
            RespinEngineIndexes = respinEngineIndexes;
        }

        public override void Initialize()
        {
            // With indexes 0 and 1, these look up "slot_0" and "slot_1".
            var regularSlotNode = SlotScene.FindById<AbstractNode>(string.Format(SlotNamePattern, RegularSlotIndex));
            var respinSlotNode = SlotScene.FindById<AbstractNode>(string.Format(SlotNamePattern, RespinSlotIndex));
            
            // RegularSlotIndex is also used as the engine index here, so the regular slot index
            // and the regular engine index must match.
            ActivationControllers.Add(new SlotActivationController(RegularSlotMode,
                regularSlotNode.GetArray(), new [] { ReelEngines[RegularSlotIndex] }));

            ActivationControllers.Add(new SlotActivationController(RespinSlotMode,
                respinSlotNode.GetArray(), RespinEngineIndexes.Select(i => ReelEngines[i]).ToList()));
        }
    }
}

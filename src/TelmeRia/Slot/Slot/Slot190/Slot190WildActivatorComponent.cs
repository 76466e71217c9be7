/*
 * Adapts the Slot101 wild activator to a multi-engine machine. ProcessEnvironment points the base
 * SlotParams and ReelConfig at the regular engine and adds a new IconsNode under the anim icon
 * holder. It then builds a Slot101WildActivator over the regular engine and that node. Finally it
 * stores the activator on the machine environment so other components use the same instance.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot101.Wilds;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot190
{
    internal class Slot190WildActivatorComponent : Slot101WildActivatorComponent
    {
        private readonly int _regularEngineIndex;
        private readonly int _wilIconId;

        public Slot190WildActivatorComponent(int wilIconId, int regularEngineIndex = 0)
        {
            _wilIconId = wilIconId;
            _regularEngineIndex = regularEngineIndex;
        }

        public override void ProcessEnvironment()
        {
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

            SlotParams = machineEnvironment.MultiSlotParams.Params[_regularEngineIndex];
            ReelConfig = machineEnvironment.MultiReelEngines.ReelEngines[_regularEngineIndex].ReelConfig;

            // The holder name comes from engine 0's resource convention formatted with 0, whatever
            // _regularEngineIndex is.
            var holder = SlotScene.FindById(string.Format(machineEnvironment.MultiSlotParams.Params[0].ResourceConvention.AnimIconHolderName, 0));

            var iconsNode = new IconsNode(SlotScene.Game);
            holder.AddChild(iconsNode);

            WildActivator = new Slot101WildActivator(machineEnvironment.MultiReelEngines.ReelEngines[_regularEngineIndex], 
                iconsNode, _wilIconId, -1);
            machineEnvironment.WildActivator = WildActivator;
        }
    }
}

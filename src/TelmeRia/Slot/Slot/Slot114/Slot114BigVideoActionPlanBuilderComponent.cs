/*
 * Sets up the Slot114 action plan builder for the machine environment. After the base setup it
 * creates a big-video activator and a super-stack detector, then replaces
 * MachineEnvironment.AbstractActionPlanBuilder with a Slot114BigVideoActionPlanBuilder wired to
 * the environment's engine, line, activator and state-machine objects.
 */
namespace TelmeRia.Slot.Slot.Slot114
{
    using System.Linq;
    using Autofac;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using TelmeRia.Core.Icons;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.ReelsSceneObjects;
    using TelmeRia.Slot.Common.SuperStack;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Slot.Slot94;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne;
    using Slots.Common.API.Model.Machine;

    internal class Slot114BigVideoActionPlanBuilderComponent : BigVideoActionPlanBuilderComponent
    {
        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            var bigVideoActivator = new BigVideoActivator(MachineEnvironment.ReelEngine, _context, _bigVideoHolder);
            // The first Size is LineCount by LineCount and the second is ReelCount by LineCount;
            // wild icons are passed as their IconIndex values.
            var superStackDetector = new ViewReelsSuperStackDetector(new Size(_graphicsSlotParams.LineCount, _graphicsSlotParams.LineCount), new Size(_graphicsSlotParams.ReelCount, _graphicsSlotParams.LineCount), _graphicsSlotParams.WildIcons.Select(i => i.IconIndex).ToList());

            // This is assigned after base.ProcessEnvironment, so this builder overrides whatever
            // the property held at that point.
            MachineEnvironment.AbstractActionPlanBuilder = new Slot114BigVideoActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                MachineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>(),
                MachineEnvironment.IconModel,
                bigVideoActivator,
                superStackDetector);
        }
    }
}

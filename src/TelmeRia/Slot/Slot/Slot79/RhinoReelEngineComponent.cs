/*
 * An engine component that builds a RhinoReelEngine from the machine environment and its slot
 * state; fixFirstLineShift keeps its default of false.
 */
using ReelsEngine;
using TelmeRia.Core;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoReelEngineComponent : ReelEngineComponent<RhinoReelEngine>
    {
        public RhinoReelEngineComponent() : base(false)
        {
        }

        public override ReelEngine CreateEngine()
        {
            return new RhinoReelEngine(
                Game,
                MachineEnvironment.IconRenderObject,
                MachineEnvironment.AnimIconRenderObject,
                MachineEnvironment.IconModel,
                MachineEnvironment.ReelConfig,
                MachineEnvironment.IconEnumerator,
                MachineEnvironment.SlotState);
        }
    }
}

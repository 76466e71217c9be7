using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The animated icon render objects of a machine of several reel engines, one per engine under its
    /// AnimIconHolderName formatted with the engine index, published as MultiAnimIconRenderObjects; the
    /// machine's AnimIconRenderObject is the one of engine 0.
    /// </summary>
    class MultiEngineAnimRenderObjectComponent : AnimRenderObjectComponent
    {
        public override void ProcessEnvironment()
        {
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            environment.MultiAnimIconRenderObjects =
                MultiEngineIconRenderObjectComponent.CreatePerEngine(environment, convention => convention.AnimIconHolderName);
            ReelsIconsObject = environment.MultiAnimIconRenderObjects[0];
        }
    }
}

using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// In a machine of several reel engines, makes the engine of the given index the machine's
    /// reel engine, for the components that drive a single engine. Runs after the multi-engine
    /// reel engine component has made the engines.
    /// </summary>
    public class MultiEngineDefaultReelEngineComponent : EnvironmentComponent
    {
        private readonly int _engineIndex;

        public MultiEngineDefaultReelEngineComponent(int engineIndex = 0)
        {
            _engineIndex = engineIndex;
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            var environment = (MultiEngineMachineEnvironment)MachineEnvironment;
            MachineEnvironment.ReelEngine = environment.MultiReelEngines.ReelEngines[_engineIndex];
        }
    }
}

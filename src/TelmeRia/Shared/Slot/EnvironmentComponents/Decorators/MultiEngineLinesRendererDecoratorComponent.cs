using System.Collections.Generic;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the line renderers of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineLinesRendererDecoratorComponent : EnvironmentComponent, IMultiEngineReelsLinesObject
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public IReadOnlyList<IReelsLinesObject> MultiLinesRenderObjects => MultiEnvironment.MultiLinesRenderObjects;
    }
}

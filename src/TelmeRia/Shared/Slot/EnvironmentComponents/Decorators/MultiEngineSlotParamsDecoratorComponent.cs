using System.Collections.Generic;
using TelmeRia.Core.Lines;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the graphics params and line models of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineSlotParamsDecoratorComponent : EnvironmentComponent, IMultiEngineSlotParams
    {
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public IReadOnlyList<IGraphicsSlotParams> Params => MultiEnvironment.MultiSlotParams.Params;

        public IReadOnlyList<ILineModel> MultiLineModels => MultiEnvironment.MultiSlotParams.MultiLineModels;
    }
}

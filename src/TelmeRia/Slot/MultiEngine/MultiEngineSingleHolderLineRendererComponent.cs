using Monosyne.Components;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The per-engine pay-line renderers of a multi-engine machine whose engines share one lines holder: the
    /// machine's own LinesHolderName.
    /// </summary>
    class MultiEngineSingleHolderLineRendererComponent : MultiEngineLineRendererComponent
    {
        protected override GameComponent GetLinesHolder(MultiEngineMachineEnvironment environment, int engineIndex)
        {
            return environment.SlotScene.BfSearch<GameComponent>(environment.SlotParams.ResourceConvention.LinesHolderName);
        }
    }
}

using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components.ProgressPanel;

namespace TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel
{
    /// <summary>
    /// The panel's parameters, with the feature's timer and the reel engine the feature plays on (the
    /// one of the feature's index on a multi-engine machine).
    /// </summary>
    internal class PuzzleProgressPanelViewParameters : ProgressPanelViewParameters
    {
        public PuzzleProgressFeatureTimer FeatureTimer { get; }

        public IReelEngine ReelEngine { get; }

        public PuzzleProgressPanelViewParameters(MachineEnvironment machineEnvironment, PuzzleProgressFeatureTimer featureTimer, int featureEngineIndex)
            : base(machineEnvironment)
        {
            FeatureTimer = featureTimer;
            ReelEngine = machineEnvironment is MultiEngineMachineEnvironment multiEngineEnvironment
                ? multiEngineEnvironment.MultiReelEngines.ReelEngines[featureEngineIndex]
                : machineEnvironment.ReelEngine;
        }
    }
}

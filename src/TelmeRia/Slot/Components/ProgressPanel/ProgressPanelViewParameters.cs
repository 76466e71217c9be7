/*
 * Bundles what a progress panel view needs from the machine environment: the game and sound
 * scenes, the frame pulse that drives its action launcher, and the cancellation source. All values
 * are read once in the constructor and cannot be set from outside.
 */
using System.Threading;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    internal class ProgressPanelViewParameters
    {
        public GameComponent GameScene { get; private set; }
        public GameComponent SoundsScene { get; private set; }
        public IFramePulse FramePulse { get; private set; }
        public MachineEnvironment MachineEnvironment { get; private set; }
        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public ProgressPanelViewParameters(MachineEnvironment machineEnvironment)
        {
            MachineEnvironment = machineEnvironment;
            GameScene = machineEnvironment.GameScene;
            SoundsScene = machineEnvironment.SoundsScene;
            FramePulse = MachineEnvironment.Game.FramePulse;
            CancellationTokenSource = machineEnvironment.CancellationTokenSource;
        }
    }
}

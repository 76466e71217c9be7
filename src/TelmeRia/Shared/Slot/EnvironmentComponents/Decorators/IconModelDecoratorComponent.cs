using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's icon model: every call goes to the model the environment holds when it is made.
    /// </summary>
    public class IconModelDecoratorComponent : EnvironmentComponent, IIconModel
    {
        private IIconModel Model => MachineEnvironment.IconModel;

        public int IconCount(int reelIndex) => Model.IconCount(reelIndex);

        public GameComponent Icon(int iconIndex, bool animated = true, int reelIndex = 0) => Model.Icon(iconIndex, animated, reelIndex);

        public ISoundPlayerWrapper GetIconSound(int iconIndex) => Model.GetIconSound(iconIndex);
    }
}

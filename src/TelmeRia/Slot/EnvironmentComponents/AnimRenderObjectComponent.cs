using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Binds the render object of the animated icons to MachineEnvironment, under the animated icons
    /// holder of the slot scene.
    /// </summary>
    class AnimRenderObjectComponent : BaseRenderObjectComponent
    {
        protected override IReelsIconsObject ReelsIconsObject
        {
            get => MachineEnvironment.AnimIconRenderObject;
            set => MachineEnvironment.AnimIconRenderObject = value;
        }

        protected override GameComponent ReelsIconsHolder =>
            MachineEnvironment.SlotScene.BfSearch<GameComponent>(_resourceConvention.AnimIconHolderName);
    }
}

/*
 * Points the base render-object component at the machine environment's icon render object, and
 * finds the icons holder in the slot scene by the resource convention's name.
 */
using TelmeRia.Core;
using ReelsEngine.ReelsSceneObjects;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.EnvironmentComponents
{
    class IconRenderObjectComponent : BaseRenderObjectComponent
    {
        protected override IReelsIconsObject ReelsIconsObject
        {
            get => MachineEnvironment.IconRenderObject;
            set => MachineEnvironment.IconRenderObject = value;
        }

        /// <summary>
        /// Searched again on each read, since the property has an expression body.
        /// </summary>
        protected override GameComponent ReelsIconsHolder =>
            MachineEnvironment.SlotScene.BfSearch<GameComponent>(_resourceConvention.IconsHolderName);
    }
}

using Monosyne.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Makes one of the scene objects the reel engine draws its icons into: a new icons node of the game
    /// is put under the holder the subclass finds and published on the machine environment through
    /// ReelsIconsObject. It runs before the reel engine component, which hands the published objects
    /// to the engine it makes.
    /// </summary>
    public abstract class BaseRenderObjectComponent : EnvironmentComponent
    {
        protected IResourceNameConvention _resourceConvention;

        protected abstract IReelsIconsObject ReelsIconsObject { get; set; }

        protected abstract GameComponent ReelsIconsHolder { get; }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _resourceConvention = context.SlotParams.ResourceConvention;
        }

        public override void ProcessEnvironment()
        {
            var iconsObject = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);
            ReelsIconsHolder.AddChild(iconsObject.GameComponent);
            ReelsIconsObject = iconsObject;
        }
    }
}

using Monosyne.Components;
using ReelsEngine;
using Slots.Common.Machines;
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// Builds the machine's icon model when the slot loads, before the reel engine is made from
    /// it: the icons scene named by the resource convention, with the sounds of the sounds scene.
    /// Machines override CreateIconModel to build their own model over the same fields.
    /// </summary>
    public class DefaultIconModelComponent : EnvironmentComponent
    {
        protected IGraphicsSlotParams _slotParams;
        protected IResourceFactory _resourceFactory;
        protected GameComponent _scene;
        protected GameComponent _icons;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _slotParams = context.SlotParams;
            _resourceFactory = context.ResourceFactory;
            _scene = context.SoundsScene;
            MachineEnvironment.IconModel = CreateIconModel();
        }

        protected virtual IIconModel CreateIconModel()
        {
            var convention = _slotParams.ResourceConvention;
            _icons = Utils.Load(_resourceFactory, convention.IconsSceneName);

            InitializeIcons();

            var nameConvention = new DefaultIconNameConvention(convention.StaticIconNamePattern, convention.AnimIconNamePattern);
            return new DefaultIconModel(_icons, _scene, nameConvention, _slotParams.LongIcons, convention.AnimationName);
        }

        /// <summary>
        /// The loaded icons scene is initialized before a model collects its icons.
        /// </summary>
        protected void InitializeIcons()
        {
            _icons.Initialize();
        }
    }
}

using Monosyne.Scene.V3;
using ReelsEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Builds a RightIconModel over the machine's V3 icons scene (loaded as a node tree) and its
    /// sounds scene. Machines override CreateIconModel to build their own model over the same
    /// fields, calling LoadIconScene first.
    /// </summary>
    public class RightIconModelComponent : DefaultIconModelComponent
    {
        protected new AbstractNode _icons;
        protected AbstractNode _soundsScene;

        /// <summary>
        /// The static and animated icon name patterns of the machine's resource convention.
        /// </summary>
        protected IIconNameConvention NameConvention => new DefaultIconNameConvention(
            _slotParams.ResourceConvention.StaticIconNamePattern, _slotParams.ResourceConvention.AnimIconNamePattern);

        public override void Load(LoadContext context)
        {
            _soundsScene = context.SoundsScene;
            base.Load(context);
        }

        protected override IIconModel CreateIconModel()
        {
            LoadIconScene();
            return new RightIconModel(_icons, _soundsScene, NameConvention, _slotParams.ResourceConvention.AnimationName);
        }

        /// <summary>
        /// Loads and initializes the icons scene named by the resource convention.
        /// </summary>
        protected void LoadIconScene()
        {
            _icons = _resourceFactory.Load<AbstractNode>(_slotParams.ResourceConvention.IconsSceneName);
            _icons.Initialize();
        }
    }
}

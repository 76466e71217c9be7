/*
 * Builds icon scene nodes by formatting an asset path and loading it as an AbstractNode through
 * the injected resource factory. There are three entry points: one picks a scene by icon width and
 * height, one loads a fixed special scene, and one loads a card icon by numeric id. Each call
 * loads again, since nothing is cached here.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot199.Controllers
{
    public class IconsBuilder : IIconBuilder
    {
        private const string IconsPathFormat = "slot/additional_icons/size{0}x{1}/scene.object";
        private const string SpecialIconPathFormat = "slot/additional_icons/crystal_ball/scene.object";
        private const string DefaultIconsPathFormat = "slot/additional_icons/card_icons/card_icon_{0}.object";

        private readonly IResourceFactory _resourceFactory;

        public IconsBuilder(IResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }
        
        /// <summary>
        /// For example, a Size of 2 by 3 formats to "slot/additional_icons/size2x3/scene.object".
        /// </summary>
        public AbstractNode BuildIconGameComponent(Size iconSize)
        {
            return LoadGameComponent(GenerateIconPath(IconsPathFormat, iconSize.Width, iconSize.Height));
        }
        
        public AbstractNode BuildIconGameComponent()
        {
            return LoadGameComponent(SpecialIconPathFormat);
        }
        
        /// <summary>
        /// For example, id 5 resolves to ".../card_icons/card_icon_5.object".
        /// </summary>
        public AbstractNode BuildIconGameComponentById(int iconId)
        {
            return LoadGameComponent(GenerateIconPath(DefaultIconsPathFormat, iconId));
        }

        private AbstractNode LoadGameComponent(string path)
        {
            return _resourceFactory.Load<AbstractNode>(path);
        }
        
        /// <summary>
        /// The arguments fill the placeholders in order, so callers must pass exactly as many as
        /// the format expects.
        /// </summary>
        private string GenerateIconPath(string formatString, params object[] arguments)
        {
            return string.Format(formatString, arguments);
        }
    }
}

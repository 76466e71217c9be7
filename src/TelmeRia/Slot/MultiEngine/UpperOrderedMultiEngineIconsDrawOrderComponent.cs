using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.DrawOrder;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// On every engine of a multi-engine slot, static and animated, draws the given icons above the others
    /// in the order given.
    /// </summary>
    internal class UpperOrderedMultiEngineIconsDrawOrderComponent : MultiEngineIconsDrawOrderComponent
    {
        public UpperOrderedMultiEngineIconsDrawOrderComponent(IList<int> icons) : base(icons, icons)
        {
        }

        protected override void CreateStaticIconsComparer()
        {
            SetComparer(MultiEnvironment.MultiIconRenderObjects, new UpperOrderedIconsComparer(_upperStaticIcons));
        }

        protected override void CreateAnimIconsComparer()
        {
            SetComparer(MultiEnvironment.MultiAnimIconRenderObjects, new UpperOrderedIconsComparer(_upperAnimIcons));
        }
    }
}

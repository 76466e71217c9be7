/*
 * Sets up both the static and the animated icon renderers to use the Slot109 comparer. Each one
 * gets the shared high icon list and its own upper icon list, so the static and animated draw
 * orders are kept separately.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot109
{
    internal class Slot109UpperOrderedIconsDrawOrderComponent : UpperOrderedIconsDrawOrderComponent
    {
        private readonly IList<int> _highIcons;

        public Slot109UpperOrderedIconsDrawOrderComponent(IList<int> highIcons, IList<int> icons)
            : base(icons)
        {
            _highIcons = highIcons;
        }

        protected override void CreateStaticIconsComparer()
        {
            _gameEnvironment.IconRenderObject.IconDrawOrderComparer = new Slot109UpperOrderedIconsComparer(_highIcons, _upperStaticIcons);
        }

        protected override void CreateAnimIconsComparer()
        {
            _gameEnvironment.AnimIconRenderObject.IconDrawOrderComparer = new Slot109UpperOrderedIconsComparer(_highIcons, _upperAnimIcons);
        }
    }
}

/*
 * Installs a RhinoIconsComparer on both the static and the animated icon render objects, so the
 * same ordering rules apply to both layers. Load must run before Initialize, because Initialize
 * uses the game environment that Load stores. The two comparers are separate instances but share
 * the same reverse and upper-draw-order lists passed to the constructor.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot79
{
    internal class RhinoDrawOrderComponent : SlotComponent
    {
        private readonly List<int> _upperDrawOrderIcons;
        private readonly List<int> _reverseIcons;

        protected GameEnvironment _gameEnvironment;

        /// <summary>
        /// reverseIcons get the reversed ordering in RhinoIconsComparer. upperDrawOrderIcons go to
        /// the comparer's base.
        /// </summary>
        public RhinoDrawOrderComponent(List<int> reverseIcons, List<int> upperDrawOrderIcons)
        {
            _reverseIcons = reverseIcons;
            _upperDrawOrderIcons = upperDrawOrderIcons;
        }

        public override void Load(LoadContext context)
        {
            _gameEnvironment = context.GameEnvironment;
        }

        public override void Initialize()
        {
            CreateStaticIconsComparer();
            CreateAnimIconsComparer();
        }

        protected void CreateStaticIconsComparer()
        {
            _gameEnvironment.IconRenderObject.IconDrawOrderComparer = new RhinoIconsComparer(_reverseIcons, _upperDrawOrderIcons);
        }

        protected void CreateAnimIconsComparer()
        {
            _gameEnvironment.AnimIconRenderObject.IconDrawOrderComparer = new RhinoIconsComparer(_reverseIcons, _upperDrawOrderIcons);
        }
    }
}

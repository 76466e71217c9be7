// Stand-in for the engine's Monosyne.Layouts.AbstractLayoutGroup: places the layout elements among a node's
// visible children and tells the size they need together.
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3;

namespace Monosyne.Layouts
{
    public abstract class AbstractLayoutGroup
    {
        protected AbstractLayoutGroup(AbstractNode owner)
        {
            Owner = owner;
        }

        protected AbstractNode Owner { get; }

        /// <summary>The children the group places, in order.</summary>
        protected IEnumerable<AbstractNode> Elements => Owner.Children.Where(c => c is ILayoutElement && c.Visible);

        public abstract void GetElementInfo(out LayoutElementInfo info);

        /// <summary>Moves each element to its place.</summary>
        public abstract void UpdateLayout();
    }
}

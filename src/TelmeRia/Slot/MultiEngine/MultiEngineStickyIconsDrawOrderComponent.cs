using System.Collections.Generic;
using System.Linq;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// On every engine of a multi-engine slot, draws the sticky icons above all others and the given
    /// icons above the rest.
    /// </summary>
    internal class MultiEngineStickyIconsDrawOrderComponent : MultiEngineIconsDrawOrderComponent
    {
        private readonly IList<int> _stickyIndexes;

        public MultiEngineStickyIconsDrawOrderComponent(IList<int> symbols, params int[] stickyIndexes) : base(symbols)
        {
            _stickyIndexes = stickyIndexes.ToList();
        }

        protected override void CreateStaticIconsComparer()
        {
            SetComparer(MultiEnvironment.MultiIconRenderObjects, CreateStickyIconsComparer(_upperStaticIcons, _stickyIndexes));
        }

        /// <summary>
        /// The comparer that puts the sticky icons on top; a machine gives its own to change the order.
        /// </summary>
        protected virtual IComparer<IconsInfo> CreateStickyIconsComparer(IList<int> upperDrawOrderIcons, IList<int> stickyIndexes)
        {
            return new StickyIconsComparer(upperDrawOrderIcons, stickyIndexes);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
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
            SetComparer(MultiEnvironment.MultiIconRenderObjects, new StickyIconsComparer(_upperStaticIcons, _stickyIndexes));
        }
    }
}

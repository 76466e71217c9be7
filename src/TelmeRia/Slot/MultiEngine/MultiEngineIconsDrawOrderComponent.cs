/*
 * Routes the draw-order comparers to the icon render objects of every engine, not just one set.
 * Static icons always get a comparer; animated icons get one only when upper animated icons were
 * given to the constructor.
 */
using System.Collections.Generic;
using ReelsEngine.ReelsSceneObjects;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// Installs the icon draw-order comparers on the icon render objects of every engine of a multi-engine
    /// slot: the given icons are drawn above the others.
    /// </summary>
    internal class MultiEngineIconsDrawOrderComponent : DefaultIconsDrawOrderComponent
    {
        public MultiEngineIconsDrawOrderComponent(IList<int> upperStaticIcons = null, IList<int> upperAnimIcons = null)
            : base(upperStaticIcons, upperAnimIcons)
        {
        }

        protected MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        protected override void CreateStaticIconsComparer()
        {
            SetComparer(MultiEnvironment.MultiIconRenderObjects, new DefaultIconsComparer(_upperStaticIcons));
        }

        protected override void CreateAnimIconsComparer()
        {
            // With no upper animated icons, the animated render objects keep whatever comparer
            // they already had.
            if (_upperAnimIcons != null)
            {
                SetComparer(MultiEnvironment.MultiAnimIconRenderObjects, new DefaultIconsComparer(_upperAnimIcons));
            }
        }

        protected static void SetComparer(IEnumerable<IReelsIconsObject> renderObjects, IComparer<IconsInfo> comparer)
        {
            foreach (var renderObject in renderObjects)
            {
                // One comparer instance is shared by the render objects of all engines.
                renderObject.IconDrawOrderComparer = comparer;
            }
        }
    }
}

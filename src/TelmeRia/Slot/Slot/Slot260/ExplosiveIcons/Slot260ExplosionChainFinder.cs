/*
 * Groups the explosive icon controls that should turn wild by their distance from the icons that
 * exploded. Centers are taken from the previous model and the remaining dynamic icons are given
 * depths by AlgorithmUtils.GetDepthByPoint over the reel grid. The points are then mapped to their
 * UI controls through the shared movement controller, and depth 0 is guaranteed to be present.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using TelmeRia.Slot.Slot.Slot260.FreeSpinAnimation;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    public class Slot260ExplosionChainFinder
    {
        private readonly ISlot260RegularConfig _config;
        private readonly Slot260ExplosiveIconMovementController _explosiveIconMovementController;
        /// <summary>
        /// The key used for the center icons when the computed depths contain no entry at this
        /// depth.
        /// </summary>
        private const int DefaultDepth = 0;

        public Slot260ExplosionChainFinder(ISlot260RegularConfig config, Slot260ExplosiveIconMovementController explosiveIconMovementController)
        {
            _config = config;
            _explosiveIconMovementController = explosiveIconMovementController;
        }

        public IDictionary<int, IList<Slot260ExplosiveIconUiControl>> GetIconsByDepth(
            Slot260ExplosiveIconsModel dynamicIconModel, Slot260ExplosiveIconsModel oldExplosiveIconsModel)
        {
            // A center is an icon that was activated and exploded and has no count left; all three
            // conditions must hold.
            bool isCenter(Slot260ExplosiveIconsItemModel icon)
            {
                return icon.ExplosiveIconInfo.Activated && icon.ExplosiveIconInfo.Exploded &&
                       icon.ExplosiveIconInfo.Count == 0;
            }

            var centers = oldExplosiveIconsModel.Icons.Where(isCenter)
                .Select(i => i.ExplosiveIconIndex.AsPoint())
                .ToList();

            // Except compares points by value and also removes duplicate points, so an index
            // listed twice in the dynamic model is ranked only once.
            var otherIconIndices = dynamicIconModel.Icons.Select(icon => icon.ExplosiveIconIndex.AsPoint())
                .Except(centers).ToList();

            var centerIcons = new List<Slot260ExplosiveIconUiControl>();
            foreach (var point in centers)
            {
                if (_explosiveIconMovementController.TryGetIcon(point, out var centerIcon))
                {
                    centerIcons.Add(centerIcon);
                }
            }

            var iconsByDepth = ConvertToIconsByDepth(
                AlgorithmUtils.GetDepthByPoint(centers, otherIconIndices, _config.ReelCount, _config.LineCount));

            // Center controls are added only when no computed icon already sits at depth 0. If one
            // does, the centers found above are not included in the result. An empty list is still
            // added when no center has a control.
            if (!iconsByDepth.ContainsKey(DefaultDepth))
            {
                iconsByDepth.Add(new KeyValuePair<int, IList<Slot260ExplosiveIconUiControl>>(DefaultDepth, centerIcons));
            }

            return iconsByDepth;
        }

        private IDictionary<int, IList<Slot260ExplosiveIconUiControl>> ConvertToIconsByDepth(
            Dictionary<Point, int> pointCoordinateByDepth)
        {
            // A sorted dictionary, so enumeration goes from lowest depth upwards. Points without a
            // control in the movement controller are dropped, which can leave a depth missing.
            var iconsByDepth = new SortedDictionary<int, IList<Slot260ExplosiveIconUiControl>>();
            foreach (var pointIndex in pointCoordinateByDepth)
            {
                if (_explosiveIconMovementController.TryGetIcon(pointIndex.Key, out var icon))
                {
                    if (!iconsByDepth.ContainsKey(pointIndex.Value))
                    {
                        iconsByDepth[pointIndex.Value] = new List<Slot260ExplosiveIconUiControl>()
                        {
                            icon
                        };
                    }
                    else
                    {
                        iconsByDepth[pointIndex.Value].Add(icon);
                    }
                }
            }

            return iconsByDepth;
        }
    }
}

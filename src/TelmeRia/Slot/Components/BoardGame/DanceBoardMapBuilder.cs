/*
 * Builds a board map controller from a scene node and a board config. For each configured point
 * feature it finds that point's pivot and tile nodes by formatting the name patterns with the
 * point's position in the list, and creates a point controller through the overridable
 * CreatePoint. It then replaces every point listed as a key in ReferencePoints with a wrapper that
 * keeps that point's index but forwards to the point named by the value. The finished list goes to
 * DanceBoardMapController. Subclasses can change which name convention is used and which point
 * type is created.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardMapBuilder : IDanceBoardMapBuilder
    {
        protected readonly ControlNode BoardObject;
        protected readonly IDanceBoardConfig Config;

        public DanceBoardMapBuilder(ControlNode boardObject, IDanceBoardConfig config)
        {
            BoardObject = boardObject;
            Config = config;
        }

        protected virtual IDanceBoardNameConvention SelectNameConvention()
        {
            return Config.NameConvention;
        }

        public virtual IDanceBoardMapController Build()
        {
            // Despite its name, this variable holds the name convention, not the config. Its
            // patterns are composite format strings that receive the point index as argument 0.
            var config = SelectNameConvention();
            var pointControllers = new List<IDanceBoardPointController>();
            for (var i = 0; i < Config.PointFeatures.Count; i++)
            {
                var pivot = BoardObject.FindById<AbstractNode>(string.Format(config.PointPivotNamePattern, i));
                var tile = BoardObject.FindById<ControlNode>(string.Format(config.PointTileNamePattern, i));

                var point = CreatePoint(i, pivot, Config.PointFeatures[i], tile);
                pointControllers.Add(point);
            }

            foreach (var kvp in Config.ReferencePoints)
            {
                // First throws if no point has the key or value index. The key names the point to
                // be replaced, and the value names the point it will forward to.
                var referencedController = pointControllers.First(i => i.Index == kvp.Key);
                var realController = pointControllers.First(i => i.Index == kvp.Value);
                pointControllers.Remove(referencedController);
                // The wrapper goes to the end of the list. DanceBoardMapController sorts by Index,
                // so the order here does not matter.
                pointControllers.Add(new DanceBoardReferencePointController(realController, referencedController.Index));
            }

            return new DanceBoardMapController(pointControllers, Config);
        }

        protected virtual IDanceBoardPointController CreatePoint(int index, AbstractNode pivot, 
                                                                 DanceBoardFeatureType featureType, ControlNode tile)
        {
            var isUpgradable = featureType.IsPresent(Config.FeaturedFeatureTypes);
            // The upgrade suffix always comes from Config.NameConvention, whichever convention
            // SelectNameConvention returned.
            return new DanceBoardPoint(index, pivot, featureType, tile, isUpgradable, Config.NameConvention.UpgradeSuffix);
        }
    }
}

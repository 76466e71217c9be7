/*
 * Builds a preview map. It uses the preview name convention for node lookups and creates
 * display-less preview points, so the tile lookups done by the base builder go unused.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.BoardGame
{
    public class DanceBoardMapPreviewBuilder : DanceBoardMapBuilder
    {
        public DanceBoardMapPreviewBuilder(ControlNode boardObject, IDanceBoardConfig config) : base(boardObject, config)
        {
        }

        protected override IDanceBoardNameConvention SelectNameConvention()
        {
            return Config.PreviewNameConvention;
        }

        protected override IDanceBoardPointController CreatePoint(int index, AbstractNode pivot, 
                                                                  DanceBoardFeatureType featureType, ControlNode tile)
        {
            return new DanceBoardPreviewPoint(index, pivot, featureType);
        }
    }
}

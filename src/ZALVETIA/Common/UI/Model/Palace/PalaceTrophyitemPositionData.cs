/*
 * Plain settable holder for an X and Y position and a layer number, with no constructor logic.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceTrophyitemPositionData
    {
        public int PositionX { get; set; }
        public int PositionY { get; set; }
        public int LayerNumber { get; set; }
    }
}

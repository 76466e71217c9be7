/*
 * Keeps a hero's X, Y and layer as read-only values fixed at construction;
 * PalaceRoomViewConfiguration builds one from the first hero entry.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomHeroViewConfiguration
    {
        public int PositionX { get; }
        public int PositionY { get; }
        public int LayerNumber { get; }

        public PalaceRoomHeroViewConfiguration(PalaceRoomHeroViewConfigurationDTO dto)
        {
            PositionX = dto.X;
            PositionY = dto.Y;
            LayerNumber = dto.Layer;
        }
    }
}

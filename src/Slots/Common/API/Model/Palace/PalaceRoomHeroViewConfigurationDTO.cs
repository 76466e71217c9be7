/*
 * Holds integer Layer, X and Y values for one hero view entry.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomHeroViewConfigurationDTO
    {
        public int Layer { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }
}

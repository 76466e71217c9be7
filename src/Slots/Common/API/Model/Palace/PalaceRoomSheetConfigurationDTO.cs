/*
 * Holds a room sheet's background image URL with its integer Width and Height.
 */
namespace Slots.Common.API.Model.Palace
{
    public class PalaceRoomSheetConfigurationDTO
    {
        public string BackgroundImgUrl { get; set; }
        public int Height { get; set; }
        public int Width { get; set; }
    }
}

/*
 * Copies a room sheet's width, height and background image URL from its DTO;
 * PalaceRoomViewConfiguration builds one per room view.
 */
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceRoomSheetConfiguration
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public string BackgroundImageUrl { get; set; }

        public PalaceRoomSheetConfiguration(PalaceRoomSheetConfigurationDTO dto)
        {
            Width = dto.Width;
            Height = dto.Height;
            BackgroundImageUrl = dto.BackgroundImgUrl;
        }
    }
}

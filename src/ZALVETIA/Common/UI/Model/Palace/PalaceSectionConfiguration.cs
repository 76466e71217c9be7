/*
 * Builds a palace room's section model from its DTO: id, state, chapter membership, and lists of
 * regular and trophy item data. AssetKey joins a dynamic asset key prefix with the room id to name
 * the room's asset.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Ext;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceSectionConfiguration
    {
        public int RoomId { get; set; }
        public PalaceSectionState State { get; set; }
        public PalaceLevelType LevelType { get; set; }
        public IList<PalaceLevelItemDataConfiguration> Items { get; set; }
        public IList<PalaceTrophyItemDataConfiguration> TrophyItems { get; set; }

        public int RelatedChapterNumber { get; set; }
        public bool IsLastRoomInChapter { get; set; }
        /// <summary>
        /// Recomputed on each read from the current RoomId, so changing RoomId changes the key.
        /// </summary>
        public string AssetKey => DynamicAssetKey.PalaceRoom.String() + RoomId;

        public PalaceSectionConfiguration(PalaceSectionConfigurationDTO dto)
        {
            RoomId = dto.Id;
            State = dto.State;

            RelatedChapterNumber = dto.ChapterNumber;
            IsLastRoomInChapter = dto.LastRoomInChapter;

            // Always set to Scapes here, whatever the DTO holds; the property stays settable
            // afterwards.
            LevelType = PalaceLevelType.Scapes;
            Items = dto.Items.Select(x => new PalaceLevelItemDataConfiguration(x)).ToList();
            TrophyItems = dto.TrophyItems.Select(x => new PalaceTrophyItemDataConfiguration(x)).ToList();
        }
    }
}

/*
 * Builds the top-level palace UI model from a configuration DTO, wrapping the current chapter and
 * mapping rooms, build options and next chapters into model lists. Derived properties compute
 * level counts from MaxAvailableLevel and the chapter's completion state.
 */
using System.Collections.Generic;
using System.Linq;
using Slots.Common.API.Model.Palace;

namespace ZALVETIA.Common.UI.Model.Palace
{
    public class PalaceConfiguration
    {
        /// <summary>
        /// Always 20 more than MaxAvailableLevel; with 12 available rooms it gives 32.
        /// </summary>
        public int TotalSectionsCount => MaxAvailableLevel + 20;
        public int MaxAvailableLevel { get; set; }
        /// <summary>
        /// Once the current chapter reaches its target, one level beyond the available maximum
        /// becomes visible, so 12 becomes 13.
        /// </summary>
        public int MaxVisibleLevel => IsPalaceCompleted ? MaxAvailableLevel + 1 : MaxAvailableLevel;
        /// <summary>
        /// Uses strict equality, so progress above the target does not count as completed;
        /// CurrentChapterConfiguration must be set before this is read.
        /// </summary>
        public bool IsPalaceCompleted => CurrentChapterConfiguration.CurrentProgress == CurrentChapterConfiguration.TargetProgress;
        public PalaceChapterConfiguration CurrentChapterConfiguration { get; set; }
        public int CurrentRoomLevel { get; set; }

        public IList<PalaceSectionConfiguration> SectionsConfiguration { get; set; }
        public IList<PalaceRoomItemsForSaleConfiguration> ItemsForSaleConfiguration { get; set; }
        public IList<PalaceNextChapterConfiguration> NextChapters { get; set; }

        public bool CacheIsExpired { get; set; }

        public PalaceConfiguration(PalaceConfigurationDTO dto)
        {
            CurrentChapterConfiguration = new PalaceChapterConfiguration(dto.CurrentChapter);
            CurrentRoomLevel = dto.CurrentRoom;
            MaxAvailableLevel = dto.MaxAvailableRoom;

            SectionsConfiguration = dto.Rooms.Select(x => new PalaceSectionConfiguration(x)).ToList();
            ItemsForSaleConfiguration = dto.RoomsBuildOptions.Select(x => new PalaceRoomItemsForSaleConfiguration(x)).ToList();
            NextChapters = dto.NextChapters.Select(x => new PalaceNextChapterConfiguration(x)).ToList();

            // Every new configuration starts as not expired; the flag stays settable for callers.
            CacheIsExpired = false;
        }
    }
}

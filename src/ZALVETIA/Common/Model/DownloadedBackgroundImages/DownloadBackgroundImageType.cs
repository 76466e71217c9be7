/*
 * Names the downloadable background images and pairs each member with a lower-case string through
 * the Value attribute; None is 0 and maps to "none".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.Model.DownloadedBackgroundImages
{
    public enum DownloadBackgroundImageType
    {
        [Value("none")]
        None,

        [Value("preloader")]
        Preloader,

        [Value("daily_bonus")]
        DailyBonus,

        [Value("main_room")]
        MainRoom,

        [Value("xmas_room")]
        XmasRoom,

        [Value("xmas_room2")]
        XmasRoom2,

        [Value("golden_room")]
        GoldenRoom,

        [Value("high_limit_room")]
        HighLimitRoom
    }
}

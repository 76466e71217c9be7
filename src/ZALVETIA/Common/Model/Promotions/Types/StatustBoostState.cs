/*
 * Status boost states 0 to 2 with Value strings; None maps to "empty".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.Model.Promotions.Types
{
    public enum StatustBoostState
    {
        [Value("empty")] None = 0,
        [Value("status_points")] Points = 1,
        [Value("status_boost")] LevelBoost = 2
    }
}

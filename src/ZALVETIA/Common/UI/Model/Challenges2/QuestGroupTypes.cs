/*
 * Quest group kinds, each mapped through Value to an upper-case string; Unknown is 0, so an unset
 * value reads as Unknown.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum QuestGroupTypes
    {
        [Value("UNKNOWN")]
        Unknown,
        [Value("SPIN")]
        Spin,
        [Value("WIN")]
        Win,
        [Value("WAGER")]
        Wager,
        [Value("RETENTION")]
        Retention,
        [Value("GAME")]
        Game
    }
}

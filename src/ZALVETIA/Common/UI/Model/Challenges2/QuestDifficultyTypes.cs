/*
 * Quest difficulties with upper-case Value strings; Unknown is 0, the default.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Challenges2
{
    public enum QuestDifficultyTypes
    {
        [Value("UNKNOWN")]
        Unknown,
        [Value("EASY")]
        Easy,
        [Value("MEDIUM")]
        Medium,
        [Value("HARD")]
        Hard
    }
}

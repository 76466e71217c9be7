/*
 * Promotion group states with explicit values 0 to 9 and a snake-case Value string each; because
 * the values are explicit, reordering members leaves their numbers unchanged.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.Model.Promotions.Types
{
    public enum PromotionsGroupState
    {
        [Value("empty")] None = 0,
        [Value("max_bet")] MaxBetRush = 1,
        [Value("level_bonus")] TenLevelBonus = 2,
        [Value("free_xp")] FreeXp = 3,
        [Value("vip_xp")] VipXp = 4,
        [Value("level_boom")] LevelUpBoom = 5,
        [Value("level_boom_odd_even")] LevelUpBoomOddEven = 6,
        [Value("double_xp")] DoubleXp = 7,
        [Value("triple_xp")] TripleXp = 8,
        [Value("quad_xp")] QuadXp = 9,
    }
}

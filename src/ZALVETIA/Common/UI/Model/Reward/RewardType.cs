/*
 * Reward kinds, each paired with a Value string. The members carry no explicit numbers, so their
 * integer values follow declaration order, and inserting one shifts every later value. The Value
 * strings for Coins through ColumbusStrikeShot are upper snake case. From NoReward on they are
 * mixed-case words with spaces, such as "Extra Picks". Any text matched against them therefore has
 * to use the exact spelling shown here.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.Model.Reward
{
    public enum RewardType
    {	
        [Value("COINS")]
        Coins,  

        [Value("DOUBLE_XP")]
        DoubleXp,

        [Value("TRIPLE_XP")]
        TripleXp,

		[Value("QUAD_XP")]
        QuadXp,

        [Value("BOOST_ME")]
        BoostMe,

        [Value("EXPRESS_BONUS")]
        ExpressBonus,

        [Value("DOUBLE_GIFTS")]
        DoubleGifts,

        [Value("TRIPLE_GIFTS")]
        TripleGifts,

        [Value("CASHBACK")]
        Cashback,
		
        [Value("CASHBACK_WIZARD")]
        CashbackWizard,

		[Value("ULTRA_BOOST_ME")]
        UltraBoostMe,

        [Value("MEGA_BONUS")]
        MegaBonus,

		[Value("COLLECTIBLES")]
		Collectibles,
		
        [Value("JOKER_CHEST")]
        JokerChest,
		
        [Value("COLUMBUS_BOMBS")]
        ColumbusBombs,
		
        [Value("COLUMBUS_STRIKE_SHOT")]
        ColumbusStrikeShot,

        /// <summary>
        /// This is where the Value strings change to mixed case and spaces.
        /// </summary>
        [Value("NoReward")]
        NoReward,
        [Value("Boost")]
        Boost,
        [Value("Extra Picks")]
        ExtraPicks,
        [Value("Extra Key")]
        ExtraKey,
        [Value("Extra Water")]
        ExtraWater,
        [Value("Mega Bomb")]
        MegaBomb,
        [Value("Skip Mission Card")]
        SkipMissionCard,
        [Value("Crafting Box")]
        CraftingBox,
        [Value("Upgrade Grand Prize")]
        UpgradeGrandPrize,
        [Value("Guardian Upgraded Prize")]
        GuardianUpgradedPrize,
        [Value("Promocode")]
        PromoCode,
        [Value("Craft Points")]
        CraftPoints,
        [Value("Treats Points")]
        TreatPoints,
        /// <summary>
        /// The trailing comma after the last member is allowed by the language and adds no member.
        /// </summary>
        [Value("Blast Reward Multiplier")]
        BlastRewardMultiplier,
    }
}

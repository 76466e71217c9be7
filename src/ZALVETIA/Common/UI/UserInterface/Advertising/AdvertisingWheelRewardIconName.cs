/*
 * Icon names for advertising wheel rewards, each tagged with a camelCase Value string. Most reward
 * icons come in a plain and a Big form, such as doubleXP and doubleXPBig. CouponVault has no Big
 * form, and the wheel-prefixed names form their own group. Because the members carry no explicit
 * numbers, their integer values depend on this order.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.Advertising
{
	public enum AdvertisingWheelRewardIconName
	{
		[Value("couponVault")]
		CouponVault,

		[Value("doubleFriendsGift")]
		DoubleFriendsGift,

		[Value("doubleFriendsGiftBig")]
		DoubleFriendsGiftBig,

		[Value("doubleXP")]
		DoubleXp,

		[Value("doubleXPBig")]
		DoubleXpBig,

		[Value("expressLobbyBonus")]
		ExpressLobbyBonus,

		[Value("expressLobbyBonusBig")]
		ExpressLobbyBonusBig,

		[Value("megaLobbyBonus")]
		MegaLobbyBonus,

		[Value("megaLobbyBonusBig")]
		MegaLobbyBonusBig,

		[Value("tripleFriendsGift")]
		TripleFriendsGift,

		[Value("tripleFriendsGiftBig")]
		TripleFriendsGiftBig,

		[Value("tripleXP")]
		TripleXp,

		[Value("tripleXPBig")]
		TripleXpBig,

		/// <summary>
		/// The wheel-prefixed members below have no Big counterpart.
		/// </summary>
		[Value("wheelExpressLobbyBonus")]
		WheelExpressLobbyBonus,

		[Value("wheelFriendsGift")]
		WheelFriendsGift,

		[Value("wheelMegaLobbyBonus")]
		WheelMegaLobbyBonus,

		[Value("wheelXp")]
		WheelXp,
	}
}

/*
 * Tab buttons in the user center. None comes first, so it is the default value. Members have no
 * explicit numbers, so inserting one in the middle shifts every value after it.
 */
namespace ZALVETIA.Common.UI.Model.UserCenter
{
	public enum UserCenterTabButtonType
	{
		None,
		MiniAlbum,
		Album,
        Crafting,
        Pet,
		Rush,
		Maze,
		ReelTravelers,
		Infinity,
		Vlad,
		Columbus,
		DragonRun,
		TreasureHunt,
		MemoryBoardGame,
		HotShots,
		Gifts,
		TelraniaRewards,
		HighLimitRoom,
		Challenges,
		ColumbusStrike,
		Snaps
	}
}

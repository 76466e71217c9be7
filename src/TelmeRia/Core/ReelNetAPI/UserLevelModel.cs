/*
 * Holds the player's level, a level-up flag, the experience bounds of the previous and next level,
 * and the next level's reward.
 */
namespace TelmeRia.Core.ReelNetAPI
{
	public class UserLevelModel
	{
		public long NextLevelReward { get; set; }
		public int Level { get; set; }
		public bool LevelUp { get; set; }
		public long NextLevelExperience { get; set; }
		public long PrevLevelExperience { get; set; }
	}
}

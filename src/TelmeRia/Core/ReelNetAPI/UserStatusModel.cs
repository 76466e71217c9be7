/*
 * Holds the player's coin balance and experience, both as doubles.
 */
namespace TelmeRia.Core.ReelNetAPI
{
	public class UserStatusModel
	{
		public double BalanceInCoins { get; set; }
		public double Experience { get; set; }
	}
}

/*
 * Contract for a minigame item with a settable integer value and an activation action.
 */
namespace TelmeRia.Minigame.MiniGame154
{
	public interface IMinigameItem
	{
		int Value { get; set; }

		void Activate();
	}
}

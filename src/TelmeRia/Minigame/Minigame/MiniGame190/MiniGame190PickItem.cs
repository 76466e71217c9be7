/*
 * Holds one pick's server choice index, scene index, prize, win type, selection flag and scene
 * button.
 */
using Monosyne.Components;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
	public class MiniGame190PickItem
	{
		public int ItemIndex { get; set; }

		public int ChoiceIndex { get; set; }

		public double WinAmount { get; set; }

		public int WinType { get; set; }

		public bool IsSelected { get; set; }

		public GameComponent Button { get; set; }
	}
}

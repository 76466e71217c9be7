/*
 * One line's button list, with a membership check and conversion between button ids and indexes.
 */
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame158
{
	public interface IButtonSet
	{
		IList<int> ButtonList { get; }

		int LineId { get; }

		bool Contains(int buttonId);

		int GetButtonIndex(int id);

		int GetButtonId(int buttonIndex);
	}
}

/*
 * Looks up the buttons on a line by line id and converts between button ids and their indexes,
 * with a Count.
 */
using System.Collections.Generic;

namespace TelmeRia.Minigame.MiniGame158
{
	public interface IButtonLineSet
	{
		IList<int> GetButtonsOnLine(int lineId);
		int GetButtonIndex(int buttonId);
		int GetButtonId(int lineId, int buttonIndex);
        
	    int Count { get; }
	}
}

/*
 * Round sequence for a minigame; the three play rounds carry color names in Description
 * attributes, while the arena, intros and endings carry none.
 */
using System.ComponentModel;
using TelmeRia.Slot.Util;

namespace TelmeRia.Minigame.Minigame.MiniGame14
{
	public enum MiniGame14Rounds
	{
		Arena,
		Intro1,
		[Description("Pink")]
		Round1,
		Intro2,
		[Description("Green")]
		Round2,
		[Description("Purple")]
		Round3,
		End1,
		End2,
		End3
	}
}

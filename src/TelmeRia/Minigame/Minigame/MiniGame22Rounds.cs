/*
 * Round order from Intro to End; all four garden rounds carry the same wheelScene Description.
 */
using System.ComponentModel;
using TelmeRia.Slot.Util;

namespace TelmeRia.Minigame.Minigame
{
	public enum MiniGame22Rounds
	{
		Intro,
		[Description("wheelScene")]
		Garden1,
		[Description("wheelScene")]
		Garden2,
		[Description("wheelScene")]
		Garden3,
		[Description("wheelScene")]
		Garden4,
		End
	}
}

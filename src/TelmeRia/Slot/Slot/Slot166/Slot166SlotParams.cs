/*
 * Slot166 parameters: Slot144 settings plus the shared scene version and an extra
 * bottom-positioned bonus icon, id 21.
 */
namespace TelmeRia.Slot.Slot.Slot166
{
	using TelmeRia.Core.BaseGame;
	using ReelsEngine;
	using Slot144;

	internal class Slot166SlotParams : Slot144SlotParams
	{
		public Slot166SlotParams()
		{
			SceneVersion = MachineAssetsConstants.SceneVersion;
			BonusIcons.Add(new IconDescr(21, SlotIconPositionType.Bottom));
		}
	}
}

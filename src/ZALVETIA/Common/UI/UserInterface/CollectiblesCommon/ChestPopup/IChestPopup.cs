/*
 * Chest popup that exposes its scene node and a chest animation.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
	public interface IChestPopup
	{
		AbstractNode Scene { get; }

		void AnimateChest();
	}
}

/*
 * Items on an album group page, addressed by card number. It sets rarity and holder state, looks
 * up a card's image holder, background and button, sets the group by id and plays the new-item
 * sound.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages
{
	public interface IAlbumGroupPageItemsUiControl
	{
		AbstractNode Scene { get; }
		
		void SetCardRarityLevel(int cardNumber, int rarityLevel, bool isCollected, bool isNew);
		void SetGroupState(int groupId);
		void SetCardHolderState(int cardNumber, bool isNew, bool isCollected);

		ContainerNode GetCardImageHolder(int cardNumber);
		AbstractNode GetItemBackground(int cardNumber);
		ButtonNode GetCardButton(int cardNumber);
		void PlayNewItemSound();
	}
}

/*
 * Disposable star converter cards page, addressed by card number. It sets rarity and holder state,
 * returns a card's image holder and button, and plays the new-item sound.
 */
using System;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public interface IAlbumStarConverterCardsPageUiControl : IDisposable
    {
        void PlayNewItemSound();

        void SetCardRarityLevel(int cardNumber, int rarityLevel, bool isCollected, bool isNew);

        void SetCardHolderState(int cardNumber, bool isNew, bool isCollected);

        ContainerNode GetCardImageHolder(int cardNumber);

        ButtonNode GetCardButton(int cardNumber);
    }
}

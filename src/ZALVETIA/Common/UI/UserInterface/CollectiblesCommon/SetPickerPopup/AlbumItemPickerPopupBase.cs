/*
 * Runs a two-step popup where the user picks a set and then an item from it. Subclasses draw the
 * states, items and select button, while this base keeps the image loader and path provider and
 * turns protected On... calls into public events. The constructor sets up both image helpers
 * before any load. LoadBigImageAsync resolves a relative image URL through the provider and hands
 * the full path to the loader.
 */
using ZALVETIA.Common.UI.Model.Collectibles.Models.Cards;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Images;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPickerPopup
{
    public abstract class AlbumItemPickerPopupBase : PopupV3Layout<Monosyne.Unit>
    {
        protected readonly LoadImageHelper LoadImageHelper;
        protected readonly ImagePathProvider ImagePathProvider;

        /// <summary>
        /// Read again on every access, so the result is whatever the subclass's GetSetPlaceHolder
        /// returns at that moment.
        /// </summary>
        public LinearLayoutGroupNode SetPlaceHolder => GetSetPlaceHolder();

        public List<ContainerNode> PowerItemHolders;
        public List<ContainerNode> ItemImageHolders;

        protected List<Action> PowerItemCollectedStates;
        protected List<Action> PowerItemNotCollectedStates;

        protected List<Action> ItemPageGroups;
        protected List<Action> ItemCollectedStates;
        protected List<Action> ItemNotCollectedStates;

        protected List<Action> ItemBackgroundCollectedStates;
        protected List<Action> ItemBackgroundNotCollectedStates;
        protected List<Action> ItemBackgroundDefaultStates;

        protected List<ControlNode> ItemRarityStates;
        protected List<Monosyne.Scene.V3.Widgets.CheckBoxNode> ItemCheckBoxes;
        protected List<ItemHolderCheckBox> ItemHolderCheckBoxes;
        /// <summary>
        /// Written by subclasses and only read here; its value is what SelectItemButtonClicked
        /// receives.
        /// </summary>
        protected int ChosenItemId;

        public event Action SelectSetButtonClicked;
        public event Action BackButtonClicked;
        public event Action<int> SelectItemButtonClicked;
        public event Action<int> CardChoosed;

        /// <summary>
        /// The factory is called once, so the popup keeps a single helper for its lifetime. The
        /// provider is initialized here with a fixed key before any subclass can reach
        /// LoadBigImageAsync.
        /// </summary>
        public AlbumItemPickerPopupBase(ContainerNode node, Func<LoadImageHelper> loadImageHelperFunc, ImagePathProvider imagePathProvider) : base(node)
        {
            LoadImageHelper = loadImageHelperFunc();
            ImagePathProvider = imagePathProvider;

            LoadImageHelper.Tag = "AlbumItemPickerPopup";
            ImagePathProvider.Initialize("collectibles_image");
        }

        public abstract void ShowSetPickerState();

        public abstract void ShowItemPickerState(int setId, string setName);

        public abstract void ShowItem(int index, GroupCardModel card, List<int> missingCards, CancellationToken cancellationToken);
        /// <summary>
        /// A no-op by default, so subclasses without power items need not override it.
        /// </summary>
        public virtual void ShowPowerItem(int index, GroupCardModel card, List<int> missingCards, bool collected) {}

        public abstract void ShowClickedItem(int cardItemId);

        public abstract void EnableSelectButton();

        public abstract void DisableSelectButton();

        protected void OnSelectSetButtonClciked()
        {
            SelectSetButtonClicked?.Invoke();
        }

        protected void OnBackButtonClicked()
        {
            BackButtonClicked?.Invoke();
        }

        /// <summary>
        /// Sends the current ChosenItemId, so a subclass must update that field before calling
        /// this.
        /// </summary>
        protected void OnSelectItemButtonClicked()
        {
            SelectItemButtonClicked.Invoke(ChosenItemId);
        }

        /// <summary>
        /// Passes the checkbox index to CardChoosed listeners unchanged.
        /// </summary>
        protected void OnCardChoosed(int checkBoxIndex)
        {
            CardChoosed.Invoke(checkBoxIndex);
        }

        /// <summary>
        /// Returns the loader's task without awaiting it, so the caller decides whether to await.
        /// The cancellation token is forwarded as is.
        /// </summary>
        protected Task LoadBigImageAsync(string imageUrl, ContainerNode holder, CancellationToken cancellationToken)
        {
            var finalPath = ImagePathProvider.GetFullImagePath(imageUrl);
            return LoadImageHelper.LoadImageAsync(holder, finalPath, true, cancellationToken);
        }

        protected abstract LinearLayoutGroupNode GetSetPlaceHolder();
    }
}

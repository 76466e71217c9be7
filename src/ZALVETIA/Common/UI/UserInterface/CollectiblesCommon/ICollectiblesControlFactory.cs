/*
 * Central factory for collectibles UI. Generic CreateAndInitialize methods build any UiControl
 * subtype from attribute values, from a holder node or with cancellation. Named async methods
 * return specific popups, scenes, controls and badges. FeatureName and GetTopPanelUiSettings
 * expose settings for the feature. All builders except CreateAndInitialize return Tasks.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.AlbumCompletePopup;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.BigView;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.PowerItem;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.RecompletionPopup;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetGroupCompletePopup;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.SetPickerPopup;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.TopPanel;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface ICollectiblesControlFactory
    {
        string FeatureName { get; }

        /// <summary>
        /// Because of params object[], callers can pass any number of attribute values, including
        /// none. T must derive from UiControl.
        /// </summary>
        Task<T> CreateAndInitializeAsync<T>(params object[] attributeValues)
            where T : UiControl;

        /// <summary>
        /// Works like the overload above, but the token comes first because a params array has to
        /// be the last parameter.
        /// </summary>
        Task<T> CreateAndInitializeAsync<T>(CancellationToken cancellationToken, params object[] attributeValues)
            where T : UiControl;

        /// <summary>
        /// A ContainerNode argument binds to this overload rather than the params one, because an
        /// exact parameter match wins over params expansion.
        /// </summary>
        Task<T> CreateAndInitializeAsync<T>(ContainerNode holder)
            where T : UiControl;

        /// <summary>
        /// Synchronous counterpart of the params overload.
        /// </summary>
        T CreateAndInitialize<T>(params object[] attributeValues)
            where T : UiControl;
        
        TopPanelUiSettings GetTopPanelUiSettings();

        /// <summary>
        /// Takes a holder node, like the ContainerNode overload of CreateAndInitializeAsync.
        /// </summary>
        Task<ICollectiblesRecompletionPopupUiControl> CollectiblesRecompletionPopupControlAsync(ContainerNode holder);

        Task<IAlbumRecompletionPopup> AlbumRecompletionPopupAsync();

        Task<AlbumCompletePopupBase> CollectiblesAlbumCompletePopupAsync();

        Task<BaseAlbumBigViewGroupPopup> BigViewGroupPopupAsync();

        Task<BaseAlbumBigViewItemPopup> BigViewItemPopupAsync();

        Task<BaseAlbumSetsGroupCompletePopup> CollectiblesSetsGroupCompletePopupAsync();
        
        Task<IAlbumGroupSceneUiControl> CollectiblesGroupSceneUiControlAsync();

        Task<IAlbumStarConverterUiControl> CollectiblesStarConverterUiControlAsync();

        /// <summary>
        /// The tutorial control is a content view with a bool result.
        /// </summary>
        Task<IAlbumStarConverterTutorialUiControl<bool>> CollectiblesStarConverterTutorialUiControlAsync();

        /// <summary>
        /// Defaults to Regular size and no cancellation, as IAlbumSpecialItemBadgeFactory does.
        /// </summary>
        Task<AlbumSpecialItemBadgeUiControl> SpecialItemBadgeAsync(
            SpecialItemBadgeSize specialItemBadgeSize = SpecialItemBadgeSize.Regular,
            CancellationToken token = default);

        /// <summary>
        /// Picks the pot popup by an int chest type id. Unlike the other token parameters here,
        /// this token has no default and must be passed.
        /// </summary>
        Task<IChestPopup> AlbumPotPopupUiControlAsync(int chestTypeId, CancellationToken token);
        
        /// <summary>
        /// Here setId is a string, while the album page members take an int setId.
        /// </summary>
        Task<IAlbumGroupBackgroundUiControl> CollectiblesBackgroundGroupPageAsync(string setId);

        Task<IAlbumGroupPageItemsUiControl> CollectiblesGroupPageItemsAsync();

        Task<IAlbumLobbyTimerBadge> LobbyTimerBadgeAsync();

        Task<AlbumItemPickerPopupBase> AlbumItemPickerPopupAsync();

        Task<AlbumPowerItemWalkthroughUiControlBase> AlbumPowerItemWalkthroughUiControlAsync();
    }
}

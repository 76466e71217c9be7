using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    /// <summary>
    /// The album badge of the album the icon settings name, in the asked size: the badge's scene path takes
    /// the album's name and the size's.
    /// </summary>
    public class AlbumSpecialItemBadgeFactory : IAlbumSpecialItemBadgeFactory
    {
        private readonly IUiControlFactory _uiControlFactory;
        private readonly ICollectiblesIconSettings _iconSettings;

        public AlbumSpecialItemBadgeFactory(IUiControlFactory uiControlFactory, ICollectiblesIconSettings iconSettings)
        {
            _uiControlFactory = uiControlFactory;
            _iconSettings = iconSettings;
        }

        public Task<AlbumSpecialItemBadgeUiControl> GetSpecialItemAsync(SpecialItemBadgeSize badgeSize = SpecialItemBadgeSize.Regular,
            CancellationToken token = default)
        {
            return _uiControlFactory.CreateAndInitializeAsync<AlbumSpecialItemBadgeUiControl>(token,
                _iconSettings.IconOverlay.String(), badgeSize.String());
        }
    }
}

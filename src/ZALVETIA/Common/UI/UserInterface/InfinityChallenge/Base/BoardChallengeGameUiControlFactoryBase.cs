/*
 * Builds the UI controls for a board challenge game. Subclasses create the board, indicator, map,
 * tutorial, reward and transition screens. This base creates the shared avatar, mission,
 * shrinking-card, error and skip-card controls. Most controls come from the injected control
 * factory, with GameCommonFeature passed as the attribute value. The error and skip-card popups
 * first preload a new dynamic-assets object keyed by the id from SetRemoteAssetsId, so that id has
 * to be set before either popup is requested.
 */
using Monosyne.MVC;
using Slots.Common;
using Slots.Common.API;
using Slots.Common.Infinity;
using Slots.Common.Payments;
using Slots.Common.PaymentsV2;
using Slots.Common.MVC;
using Slots.Common.Scene;
using Slots.Common.Scene.AlbumScene;
using Slots.Common.Screen;
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.Managers.Challenges.BoardGames;
using ZALVETIA.Common.Model;
using ZALVETIA.Common.Model.Challenges;
using ZALVETIA.Common.UI.NodeDeclarationControls;
using ZALVETIA.Common.UI.UserInterface.Challenges;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Board;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.BoardTransitionPopup;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.MissionComplete;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.ChestResults;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Reward;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.ErrorPopup;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.SkipCardPurchasePopup;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Character;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.DynamicAssets;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Map;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.ShareJurney;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.InfinityGame;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base
{
    /// <summary>
    /// The abstract members are the screens each concrete game builds itself. The virtual ones have
    /// a default here that a game may replace, and the rest are fixed for all games.
    /// </summary>
    public abstract class BoardChallengeGameUiControlFactoryBase : IBoardChallengeGameUiControlFactory
    {
        /// <summary>
        /// The logger is named after the runtime type in the constructor, so each subclass logs
        /// under its own class name.
        /// </summary>
        protected readonly Logger Log;
        protected readonly SlotsGame Game;
        protected readonly IDynamicAssetsService AssetsService;
        protected readonly IUiControlFactory ControlFactory;
        protected readonly IEventAggregator EventAggregator;
        protected readonly Func<IUserAvatarProvider> AvatarProviderFunc;
        protected readonly IBoardGameFeaturedConfig Config;
        /// <summary>
        /// Holds the cached result of _challengesImageManagerFunc. It is filled on the first read
        /// of ChallengesImageManager, not in the constructor.
        /// </summary>
        private IChallengesImageManager _challengesImageManager;
        private readonly Func<IChallengesImageManager> _challengesImageManagerFunc;
        protected readonly IAlbumSpecialItemBadgeFactory SpecialItemsBadgeFactory;

        /// <summary>
        /// Remote asset set id used when preloading popup assets. It stays 0 until
        /// SetRemoteAssetsId is called.
        /// </summary>
        protected long _remoteAssetsId;
        
        /// <summary>
        /// Board screen for the given board type, built by each concrete game.
        /// </summary>
        public abstract Task<IInfinityChallengeBoardUiControl> InfinityChallengeBoardScreenAsync(
            InfinityChallengeBoardType boardType);

        public abstract Task<IBoardGameChallengeIndicatorScreen> InfinityChallengeIndicatorScreenAsync(ChallengeInfo challengeInfo, IndicatorMode indicatorMode, bool additionalCollectiblesPrize);
        public abstract Task<IInfinityChallengeMapScreen> InfinityChallengeMapScreenAsync();
        public abstract IScrollItem InfinityChallengeTutorialItem(int index, LayoutElementUiControlBase rewardIcon);
        public abstract Task<IInfinityChallengeTutorialPopup> InfinityChallengeTutorialPopupAsync(
            InfinityReward infinityReward);

        public abstract Task<IInfinityChallengeRewardPopup> InfinityChallengeRewardPopupAsync(
            InfinityChallengeSpinOption spinOption, SkuId rewardSkuId, LayoutElementUiControlBase rewardIcon, bool isRewardWithDuration);

        public abstract Task<BoardGameTransitionScreen> TransitionScreenAsync();

        protected IChallengesImageManager ChallengesImageManager
        {
            // Invokes the func on first access and caches the result. If the func returns null, ??
            // sees null again, so the next access invokes it once more.
            get { return _challengesImageManager ?? (_challengesImageManager = _challengesImageManagerFunc.Invoke()); }
        }

        protected string GameCommonFeature
        {
            // Name of the config's common-assets enum value. It is passed as the attribute value
            // for most controls created here.
            get { return Config.InfinityCommonAssets.ToString(); }
        }

        protected string GameFeaturePathName
        {
            // Name of Config.RemoteAssetsType, available to subclasses.
            get { return Config.RemoteAssetsType.ToString(); }
        }
        
        protected BoardChallengeGameUiControlFactoryBase(
            SlotsGame game, 
            IDynamicAssetsService assetsService,
            IUiControlFactory controlFactory,
            IEventAggregator eventAggregator, 
            Func<IUserAvatarProvider> avatarProviderFunc,
            Func<IChallengesImageManager> challengesImageManagerFunc,
            IAlbumSpecialItemBadgeFactory specialItemsBadgeFactory,
            IBoardGameFeaturedConfig config
            )
        {
            Game = game;
            // The avatar provider is kept as a func and invoked on each BoardUserAvatarAsync call
            // rather than resolved once here.
            AvatarProviderFunc = avatarProviderFunc;
            ControlFactory = controlFactory;
            EventAggregator = eventAggregator;
            // Only the func is stored here. The image manager itself is created on demand by
            // ChallengesImageManager.
            _challengesImageManagerFunc = challengesImageManagerFunc;
            SpecialItemsBadgeFactory = specialItemsBadgeFactory;
            AssetsService = assetsService;
            Config = config;
            Log = LogManager.Default.GetLogger(this.GetType().Name);
        }
        
        public Task<T> CreateAndInitializeAsync<T>(params object[] attributeValues) where T : UiControl
        {
            // Forwards to the injected factory, so callers holding only this interface can build
            // any UiControl type with their own attribute values.
            return ControlFactory.CreateAndInitializeAsync<T>(attributeValues);
        }
        
        public void SetRemoteAssetsId(long assetsId)
        {
            // Read by the PreloadAsync calls in InfinityChallengeErrorPopupAsync and
            // SkipCardPurchasePopupAsync. Changing it affects only popups created afterwards.
            _remoteAssetsId = assetsId;
        }

        public virtual async Task<ICharacter> BoardUserAvatarAsync(string avatarId, string userSnId)
        {
            // The control is created and initialized first and only then given the avatar data.
            // The scene itself is what the caller receives as the ICharacter.
            var userCharacterScene = await ControlFactory
                .CreateAndInitializeAsync<UserCharacterSceneUiControl>(GameCommonFeature);
            userCharacterScene.Initialize(AvatarProviderFunc.Invoke(), avatarId, userSnId);
            
            return userCharacterScene;
        }
        
        public virtual async Task<InfinityChallengeCompleteMissionPopupBase> InfinityChallengeCompleteMissionPopupAsync()
        {
            // The concrete InfinityChallengeCompleteMissionPopup is returned as its base type, so
            // an override can supply a different popup.
            var missionCompletePopup = await ControlFactory.CreateAndInitializeAsync<InfinityChallengeCompleteMissionPopup>(GameCommonFeature);

            return missionCompletePopup;
        }
        
        public virtual async Task<IInfinityChallengeMissionPopup> InfinityChallengeMissionPopupAsync()
        {
            var missionPopup = await ControlFactory
                .CreateAndInitializeAsync<InfinityChallengeMissionPopup>(GameCommonFeature);

            return missionPopup;
        }
        
        public virtual async Task<IInfinityChallengeShrinkingCard> InfinityChallengeShrinkingCardAsync()
        {
            var shrinkingCard = await ControlFactory.CreateAndInitializeAsync<InfinityChallengeShrinkingCardUiControl>(GameCommonFeature);

            return shrinkingCard;
        }
        
        public async Task<IInfinityChallengeErrorPopup> InfinityChallengeErrorPopupAsync()
        {
            //Caution! To preload assets, we create local instance of BoardGameDynamicAssets
            var assets = new BoardGameDynamicAssets(Game, AssetsService, Config);
            // Preloading finishes before the popup is created, so the popup is handed assets that
            // are already loaded. Each call builds and preloads its own assets object instead of
            // sharing one.
            await assets.PreloadAsync(_remoteAssetsId);

            var errorPopup = await ControlFactory
                .CreateAndInitializeAsync<InfinityChallengeErrorPopup>(GameCommonFeature);
            errorPopup.InitializeDynamicAssets(assets);

            return errorPopup;
        }

        public virtual async Task<ISkipCardPurchasePopup> SkipCardPurchasePopupAsync()
        {
            //Caution! To preload assets, we create local instance of BoardGameDynamicAssets
            var assets = new BoardGameDynamicAssets(Game, AssetsService, Config);
            await assets.PreloadAsync(_remoteAssetsId);

            // Created with no attribute values, unlike the other controls in this class, which
            // pass GameCommonFeature.
            var popup = await ControlFactory.CreateAndInitializeAsync<SkipCardPurchasePopup>();
            popup.InitializeDynamicAssets(assets);

            return popup;
        }

        protected async Task<LayoutElementUiControl> GetAlbumSpecialItemBadgeAsync(CancellationToken token)
        {
            // The badge size is fixed to Regular, and the token is passed through so the caller
            // can cancel loading the badge.
            var uiControl = await SpecialItemsBadgeFactory.GetSpecialItemAsync(SpecialItemBadgeSize.Regular, token);

            return uiControl;
        }
    }
}

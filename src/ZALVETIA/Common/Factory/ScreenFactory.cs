/*
 * Builds every popup, screen and top panel the app asks for, synchronously, and hands each back in
 * an already completed task. Preset messages all go through Generic, which makes a fresh generic
 * popup, sets its title, lines and buttons and wraps it. Custom popups are made through the base
 * class's CreateAndInitialize, either by type or with a constructor lambda when they need the
 * sound manager, log sender or another service held here. Benefit screens get their values through
 * PostInitialize before they are returned, and every call makes a new instance; nothing is cached.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Images;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Network;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.CustomerSupport;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup;
using ZALVETIA.Common.UserInterface;
using ZALVETIA.Common.UserInterface.AlwaysWinMachine;
using ZALVETIA.Common.UserInterface.DailyBonus;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.GameIconFactory;
using ZALVETIA.Common.UserInterface.MGAP;
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Popups.AgeGate;
using ZALVETIA.Common.UserInterface.Popups.Buy;
using ZALVETIA.Common.UserInterface.Popups.Contests;
using ZALVETIA.Common.UserInterface.Popups.InApp;
using ZALVETIA.Common.UserInterface.Popups.LevelUp;
using ZALVETIA.Common.UserInterface.Popups.Merge;
using ZALVETIA.Common.UserInterface.Popups.TotalRewardSocial;
using ZALVETIA.Common.UserInterface.TopPanel;

namespace ZALVETIA.Common.Factory
{
    /// <summary>
    /// Builds the app's popups and screens: each one's scene is loaded like any control's, and it is made with the
    /// services it takes besides its scene, then initialized. The preset messages are generic popups with their
    /// title, lines and buttons (the texts are this build's own: no part holds them); OK-like buttons close them with
    /// true. A popup that only tells of a state the player can't leave has no buttons and no close button.
    /// </summary>
    public class ScreenFactory : UiControlFactory, IScreenFactory
    {
        /// <summary>
        /// Button labels shared by the preset messages, passed to WithButtons in the order given.
        /// </summary>
        private const string Ok = "OK";
        private const string Retry = "RETRY";
        private const string Update = "UPDATE";

        /// <summary>
        /// Only the constructor lambdas below pass this on, so popups made by
        /// CreateAndInitialize&lt;T&gt;() by type alone don't get it from here.
        /// </summary>
        private readonly SoundManager _soundManager;
        private readonly UserInterface.ILogSenderWithPopup _logSender;
        private readonly GameIconRemoteController _gameIconRemoteController;
        private readonly ICustomerSupportManager _customerSupportManager;
        /// <summary>
        /// Called once for each email-record popup built, so each popup asks for its own
        /// LoadImageHelper.
        /// </summary>
        private readonly Func<LoadImageHelper> _loadImageHelperFactory;

        /// <summary>
        /// Only stores the services; the game goes to the base factory, which loads the scenes.
        /// </summary>
        public ScreenFactory(Game game, SoundManager soundManager, UserInterface.ILogSenderWithPopup logSender,
            GameIconRemoteController gameIconRemoteController, ICustomerSupportManager customerSupportManager,
            Func<LoadImageHelper> loadImageHelperFactory) : base(game)
        {
            _soundManager = soundManager;
            _logSender = logSender;
            _gameIconRemoteController = gameIconRemoteController;
            _customerSupportManager = customerSupportManager;
            _loadImageHelperFactory = loadImageHelperFactory;
        }

        /// <summary>
        /// A property, yet each read builds and initializes a new popup, so reading it twice gives
        /// two popups.
        /// </summary>
        public Task<MergeUserPopup> MergeOldUserPopup => Made(CreateAndInitialize<MergeUserPopup>());

        public Task<AboutPopup> AboutPopup() => Made(CreateAndInitialize<AboutPopup>());

        /// <summary>
        /// Shares its title with the next popup; only the line tells them apart.
        /// </summary>
        public Task<IGenericPopup> AccountRestoredOnAnotherDevicePopup() =>
            Generic("ACCOUNT RESTORED", new[] {"Your account was restored on another device."}, Ok);

        public Task<IGenericPopup> AccountSuccessfullyRestoredPopup() =>
            Generic("ACCOUNT RESTORED", new[] {"Your account was restored successfully."}, Ok);

        /// <summary>
        /// The coins currency info carries nothing the popup shows.
        /// </summary>
        public Task<AreYouSurePaymentPopup> AreYouSurePaymentPopup(CoinsCurrencyInfo coinsCurrencyInfo) =>
            Made(CreateAndInitialize<AreYouSurePaymentPopup>());

        public Task<AppForceUpdatePopup> AppForceUpdatePopup() => Made(CreateAndInitialize<AppForceUpdatePopup>());

        public Task<AppSoftUpdatePopup> AppSoftUpdatePopup() =>
            Made(CreateAndInitialize(n => new AppSoftUpdatePopup(n, _soundManager)));

        public Task<BeSocialPopup> BeSocialPopup() => Made(CreateAndInitialize<BeSocialPopup>());

        public Task<BonusRecoveryPopup> BonusRecoveryPopup() => Made(CreateAndInitialize<BonusRecoveryPopup>());

        /// <summary>
        /// The explicit type argument makes the task's type the interface, since Task&lt;T&gt;
        /// isn't covariant; the double and triple XP popups then look the same to callers.
        /// </summary>
        public Task<IBuyXpMultiplierPopup> BuyDoubleXpPopup() => Made<IBuyXpMultiplierPopup>(CreateAndInitialize<BuyDoubleXpPopup>());

        public Task<IBuyXpMultiplierPopup> BuyTripleXpPopup() => Made<IBuyXpMultiplierPopup>(CreateAndInitialize<BuyTripleXpPopup>());

        /// <summary>
        /// The game name is joined into the line as given, e.g. "Lucky 7" gives "Lucky 7 can't be
        /// removed."; a null name leaves just " can't be removed.".
        /// </summary>
        public Task<IGenericPopup> CannotRemoveMachinePopup(string gameName) =>
            Generic("CANNOT REMOVE MACHINE", new[] {gameName + " can't be removed."}, Ok);

        public Task<IGenericPopup> ClipboardSuccessPopup() => Generic("COPIED", new[] {"Copied to the clipboard."}, Ok);

        /// <summary>
        /// Two lines, passed as separate entries of the text array.
        /// </summary>
        public Task<IGenericPopup> CollectionAllCouponsFailedPopup() =>
            Generic("OOPS!", new[] {"Your coupons could not be collected.", "Please try again later."}, Ok);

        public Task<ContestEnterForSaUserPopup> ContestEnterForSaUserPopup() => Made(CreateAndInitialize<ContestEnterForSaUserPopup>());

        public Task<ContestEnterPopup> ContestEnterPopup() => Made(CreateAndInitialize<ContestEnterPopup>());

        public Task<ContestFinishedPopup> ContestFinishedPopup() => Made(CreateAndInitialize<ContestFinishedPopup>());

        public Task<ContestFinishedWinPopup> ContestFinishedWinPopup() => Made(CreateAndInitialize<ContestFinishedWinPopup>());

        public Task<IEmailRecordInAppPopup> EmailRecordInAppPopupAsync(string backgroundImageUrl)
        {
            // PostInitialize runs after the popup is initialized and before it is returned, so the
            // background URL is set before any caller sees the popup.
            var popup = CreateAndInitialize(n => new EmailRecordInAppPopup(n, _loadImageHelperFactory()));
            popup.PostInitialize(backgroundImageUrl);
            return Made<IEmailRecordInAppPopup>(popup);
        }

        public Task<ICouponCollectionPopup> CreateCouponCollectionPopup(long coinsAmount)
        {
            // The coin amount is given after initialization, as with the email popup.
            var popup = CreateAndInitialize(n => new CouponCollectionPopup(n, _soundManager));
            popup.PostInitialize(coinsAmount);
            return Made<ICouponCollectionPopup>(popup);
        }

        public Task<IDailyBonusScreen> DailyBonusAsync() => Made<IDailyBonusScreen>(CreateAndInitialize<DailyBonusScreen>());

        public Task<IGenericPopup> DeeplinkBonusErrorPopup(string errorText, string errorTitle = "") =>
            Generic(errorTitle, new[] {errorText}, Ok);

        /// <summary>
        /// "#,0" groups thousands with the current culture's separator and always prints at least
        /// one digit: 1500000 gives "You got 1,500,000 coins!" in an English culture, and 0 gives
        /// "You got 0 coins!".
        /// </summary>
        public Task<IGenericPopup> DeeplinkBonusPopup(long amount) =>
            Generic("BONUS", new[] {"You got " + amount.ToString("#,0") + " coins!"}, "COLLECT");

        /// <summary>
        /// DOWNLOAD comes first and CANCEL second, in the order WithButtons gets them.
        /// </summary>
        public Task<IGenericPopup> DownloadOnMeteredConnection() =>
            Generic("DOWNLOAD", new[] {"You are on a metered connection.", "Download anyway?"}, "DOWNLOAD", "CANCEL");

        public Task<IGenericPopup> ExitPopup() => Generic("EXIT", new[] {"Are you sure you want to exit?"}, "YES", "NO");

        /// <summary>
        /// Returns a bare generic popup with no title, text or buttons set, for the caller to fill.
        /// </summary>
        public Task<IGenericPopup> GetGenericPopup() => Made<IGenericPopup>(NewGenericPopup());

        public Task<GoldenRoomUnlockedPopup> GoldenRoomUnlockedPopup() => Made(CreateAndInitialize<GoldenRoomUnlockedPopup>());

        public Task<KeepFavoriteGamesPopup> KeepFavoriteGamesPopup() => Made(CreateAndInitialize<KeepFavoriteGamesPopup>());

        public Task<LogoutPopup> LogoutPopup() => Made(CreateAndInitialize<LogoutPopup>());

        public Task<MachineDownloadingPopup> MachineDownloadingPopup() => Made(CreateAndInitialize<MachineDownloadingPopup>());

        public Task<MachineDownloadPopup> MachineDownloadPopup() =>
            Made(CreateAndInitialize(n => new MachineDownloadPopup(n, _soundManager)));

        public Task<MachineManagementInfoPopup> MachineManagementInfoPopup() => Made(CreateAndInitialize<MachineManagementInfoPopup>());

        public Task<MachineRemovePopup> MachineRemovePopup() =>
            Made(CreateAndInitialize(n => new MachineRemovePopup(n, _soundManager)));

        public Task<MaintenanceModePopup> MaintenanceModePopup(MaintenanceChecker maintenanceChecker) =>
            Made(CreateAndInitialize(n => new MaintenanceModePopup(n, maintenanceChecker, _soundManager)));

        public Task<IGenericPopup> MergeLimitReachedPopup() =>
            Generic("MERGE LIMIT REACHED", new[] {"This account can't be merged any more."}, Ok);

        public Task<IGenericPopup> MGAPDuringBonusGame() =>
            Generic("MINI GAME", new[] {"The mini game waits for the bonus game to end."}, Ok);

        public Task<MGAPScreen> MGAPScreen() => Made(CreateAndInitialize<MGAPScreen>());

        public Task<AwmScreen> AlwaysWinMachineScreen() => Made(CreateAndInitialize<AwmScreen>());

        public Task<NewMachineUnlockedPopup> NewGameUnlockedPopup() =>
            Made(CreateAndInitialize(n => new NewMachineUnlockedPopup(n, _soundManager, _gameIconRemoteController)));

        public Task<ILevelUpPopup> LevelUpPopup() => Made<ILevelUpPopup>(CreateAndInitialize<LevelUpPopup>());

        /// <summary>
        /// canRetry only picks the button label: RETRY by default, OK when false.
        /// </summary>
        public Task<IGenericPopup> NoInternetConnectionPopup(bool canRetry = true) =>
            Generic("NO INTERNET CONNECTION", new[] {"Please check your connection."}, canRetry ? Retry : Ok);

        public Task<IGenericPopup> AssetsOnTheWayPopup(bool canRetry = true) =>
            Generic("ASSETS ON THE WAY", new[] {"The game's assets are still downloading."}, canRetry ? Retry : Ok);

        public Task<IGenericPopup> SocialNetworkErrorPopup(bool canRetry = true) =>
            Generic("SOCIAL NETWORK ERROR", new[] {"Could not connect to the social network."}, canRetry ? Retry : Ok);

        /// <summary>
        /// Always offers RETRY, unlike the connection popups above, which can fall back to OK.
        /// </summary>
        public Task<IGenericPopup> LoginErrorPopup() => Generic("LOGIN ERROR", new[] {"Could not log in."}, Retry);

        public Task<IGenericPopup> NotEnoughStoragePopup() =>
            Generic("NOT ENOUGH STORAGE", new[] {"Please free some space on your device."}, Ok);

        public Task<IGenericPopup> OfferIsNotValidRightNow() => Generic("OFFER NOT VALID", new[] {"This offer is not valid right now."}, Ok);

        public Task<IGenericPopup> PlayingAroundPopup() => Generic("PLAYING AROUND?", new[] {"Please try again later."}, Ok);

        public Task<IGenericPopup> PPUpgradedPopup() => Generic("UPGRADED", new[] {"Your offer was upgraded."}, Ok);

        public Task<IGenericPopup> OperationFailedPopup() => Generic("OPERATION FAILED", new[] {"Please try again."}, Ok);

        public Task<IGenericPopup> PurchaseFailedPopup() => Generic("PURCHASE FAILED", new[] {"Your purchase was not completed."}, Ok);

        /// <summary>
        /// With no buttons passed, params gives Generic an empty array; the await is on an already
        /// completed task, so WithoutCloseButton runs before the method returns.
        /// </summary>
        public async Task<IGenericPopup> PurchaseInProgressPopup() =>
            (await Generic("PURCHASE IN PROGRESS", new[] {"Please wait..."})).WithoutCloseButton();

        public Task<IGenericPopup> PurchaseRestoredPopup() => Generic("PURCHASE RESTORED", new[] {"Your purchase was restored."}, Ok);

        public Task<ICustomPurchaseSuccessfulPopup> CustomPurchaseSuccessfulPopup() =>
            Made<ICustomPurchaseSuccessfulPopup>(CreateAndInitialize<CustomPurchaseSuccessfulPopup>());

        /// <summary>
        /// Each benefit screen is made and initialized, then given its amount through Benefit,
        /// which calls the lambda once before wrapping the screen.
        /// </summary>
        public Task<IPurchaseBenefit> PurchaseCoinsBenefitScreen(long coins) =>
            Benefit(CreateAndInitialize<PurchaseCoinsBenefit>(), b => b.PostInitialize(coins));

        /// <summary>
        /// trsStatus may be null and is passed on as is.
        /// </summary>
        public Task<IPurchaseBenefit> PurchaseStatusPointBenefitScreen(int statusPoints, TrsStatusType? trsStatus) =>
            Benefit(CreateAndInitialize<PurchaseStatusPointBenefit>(), b => b.PostInitialize(statusPoints, trsStatus));

        public Task<IPurchaseBenefit> PurchaseCouponBenefitScreen(double percent) =>
            Benefit(CreateAndInitialize<PurchaseCouponBenefit>(), b => b.PostInitialize(percent));

        public Task<IPurchaseBenefit> PurchaseExtraPicksBenefitScreen(int picksAmount) =>
            Benefit(CreateAndInitialize<PurchaseExtraPicksBenefit>(), b => b.PostInitialize(picksAmount));

        public Task<IPurchaseBenefit> PurchaseExtraKeysBenefitScreen(int keysAmount) =>
            Benefit(CreateAndInitialize<PurchaseExtraKeysBenefit>(), b => b.PostInitialize(keysAmount));

        public Task<IPurchaseBenefit> PurchaseExtraWheelsBenefitScreen(int wheelsAmount) =>
            Benefit(CreateAndInitialize<PurchaseExtraWheelsBenefit>(), b => b.PostInitialize(wheelsAmount));

        /// <summary>
        /// Its class name differs from its siblings', but it is built the same way.
        /// </summary>
        public Task<IPurchaseBenefit> PurchaseExtraWaterBenefitScreen(int waterAmount) =>
            Benefit(CreateAndInitialize<PurchaseExtraWaterBenefitUiControl>(), b => b.PostInitialize(waterAmount));

        public Task<IPurchaseBenefit> PurchaseExtraMailBenefitScreen(int mailsAmount) =>
            Benefit(CreateAndInitialize<PurchaseExtraMailsBenefit>(), b => b.PostInitialize(mailsAmount));

        public Task<IPurchaseBenefit> PurchaseSwapPassBenefitScreen(int swapAmount) =>
            Benefit(CreateAndInitialize<PurchaseSwapPassBenefit>(), b => b.PostInitialize(swapAmount));

        public Task<IPurchaseBenefit> PurchaseTreasureHuntExtraWheelsBenefitScreen(int wheelsAmount) =>
            Benefit(CreateAndInitialize<PurchaseTreasureHuntExtraWheelsBenefit>(), b => b.PostInitialize(wheelsAmount));

        public Task<IPurchaseBenefit> PurchaseSkipMissionCardBenefitScreen(int cardAmount) =>
            Benefit(CreateAndInitialize<PurchaseSkipMissionCardBenefit>(), b => b.PostInitialize(cardAmount));

        public Task<IGenericPopup> PurchaseSuccessfulPopup() => Generic("PURCHASE SUCCESSFUL", new[] {"Thank you for your purchase!"}, Ok);

        public Task<IGenericPopup> RestorationTokenExpired() => Generic("RESTORE FAILED", new[] {"The restoration code has expired."}, Ok);

        public Task<IGenericPopup> RestorationTokenSameDevice() =>
            Generic("RESTORE FAILED", new[] {"The restoration code was made on this device."}, Ok);

        public Task<IGenericPopup> RestorationTokenWasAlreadyUsed() =>
            Generic("RESTORE FAILED", new[] {"The restoration code was already used."}, Ok);

        /// <summary>
        /// Has an OK button but no close button, so the player leaves only by pressing OK.
        /// </summary>
        public async Task<IGenericPopup> SessionExpiredPopup() =>
            (await Generic("SESSION EXPIRED", new[] {"Please log in again."}, Ok)).WithoutCloseButton();

        public Task<IGenericPopup> SocialNetworkTryReloginPopup() =>
            Generic("SOCIAL NETWORK", new[] {"Please log in again."}, "LOG IN", "CANCEL");

        /// <summary>
        /// One RESTART button and no close button, so restarting is the only way out.
        /// </summary>
        public async Task<IGenericPopup> RestartApplicationPopup() =>
            (await Generic("RESTART", new[] {"Please restart the game."}, "RESTART")).WithoutCloseButton();

        public Task<UnauthorizedPopup> UnauthorizedPopup() =>
            Made(CreateAndInitialize(n => new UnauthorizedPopup(n, _logSender)));

        public Task<IReconnectPopup> ReconnectPopup() =>
            Made<IReconnectPopup>(CreateAndInitialize(n => new ReconnectPopup(n, _soundManager, _logSender)));

        /// <summary>
        /// Keeps its close button, unlike the other awaited presets, and applies WithSpecialSupport
        /// to the finished popup.
        /// </summary>
        public async Task<IGenericPopup> SomethingWentWrongPopup() =>
            (await Generic("SOMETHING WENT WRONG", new[] {"Please try again later."}, Ok)).WithSpecialSupport();

        public Task<IGenericPopup> AssetsUpdateFailPopup() => Generic("UPDATE FAILED", new[] {"The game's assets could not be updated."}, Retry);

        /// <summary>
        /// Top panels aren't wrapped in a task; they are built, initialized and returned directly.
        /// </summary>
        public ITopPanel TopPanelLandscape() => TopPanel("TopPanel/sceneLandscape.object");

        /// <summary>
        /// Same as the landscape panel, but loads the portrait scene file.
        /// </summary>
        public ITopPanel TopPanelPortrait() => TopPanel("TopPanel/scenePortrait.object");

        public Task<ITrsWelcomePopup> TotalRewardForNewUserSecondSessionWelcomePopup() =>
            Made<ITrsWelcomePopup>(CreateAndInitialize<TrsWelcomePopup>());

        public Task<TotalRewardPopup> TotalRewardPopup() =>
            Made(CreateAndInitialize(n => new TotalRewardPopup(n, _soundManager)));

        public Task<IGenericPopup> UpdateGooglePlayStorePopup() =>
            Generic("UPDATE GOOGLE PLAY STORE", new[] {"Please update the Google Play Store app."}, Update);

        public Task<IGenericPopup> UpdateIsRecommendedPopup() =>
            Generic("UPDATE AVAILABLE", new[] {"A new version of the game is available."}, Update, "LATER");

        /// <summary>
        /// A required update gives one UPDATE button and no close button, unlike
        /// UpdateIsRecommendedPopup with UPDATE and LATER.
        /// </summary>
        public async Task<IGenericPopup> UpdateIsRequiredPopup() =>
            (await Generic("UPDATE REQUIRED", new[] {"Please update the game to keep playing."}, Update)).WithoutCloseButton();

        /// <summary>
        /// Though titled like the required update, this one keeps its close button; the slot name
        /// is joined into the line as given.
        /// </summary>
        public Task<IGenericPopup> MachineHardUpdatePopup(string slotName) =>
            Generic("UPDATE REQUIRED", new[] {"Please update the game to play " + slotName + "."}, Update);

        public Task<IGenericPopup> UpdateToPlay() => Generic("UPDATE TO PLAY", new[] {"Please update the game to play this machine."}, Update);

        public Task<WelcomePopup> WelcomePopup() => Made(CreateAndInitialize<WelcomePopup>());

        public Task<WhyPopup> WhyPopup() => Made(CreateAndInitialize(n => new WhyPopup(n, _soundManager)));

        public Task<IGenericPopup> GetPurchaseRecoveredPopup(string text) => Generic("PURCHASE RECOVERED", new[] {text}, Ok);

        public Task<IGenericPopup> LimitedMyFriendsPopup() => Generic("FRIENDS LIMIT", new[] {"You have reached your friends limit."}, Ok);

        public Task<IGenericPopup> LimitedHisFriendsPopup() =>
            Generic("FRIENDS LIMIT", new[] {"Your friend has reached the friends limit."}, Ok);

        public Task<IGenericPopup> TheRequestNoLongerValidPopup() =>
            Generic("REQUEST NOT VALID", new[] {"The request is no longer valid."}, Ok);

        public Task<IGenericPopup> AlreadyPendingPopup() => Generic("ALREADY PENDING", new[] {"The request is already pending."}, Ok);

        /// <summary>
        /// ScreenLockOff is set after Initialize has run, so only code that runs after
        /// initialization sees the passed value.
        /// </summary>
        public Task<ScreenLockPopup> ScreenLockPopup(bool screenLockOff)
        {
            var popup = CreateAndInitialize<ScreenLockPopup>();
            popup.ScreenLockOff = screenLockOff;
            return Made(popup);
        }

        /// <summary>
        /// Its OK button opens customer support.
        /// </summary>
        public Task<IGenericPopup> CustomerSupportPopup() =>
            Made<IGenericPopup>(CreateAndInitialize(n => new CustomerSupportPopup(n, _soundManager, _customerSupportManager, _logSender))
                .WithTitle("CUSTOMER SUPPORT").WithText("Need help? Contact our support team.").WithButtons("CONTACT US"));

        public Task<AgeGatePopup> GetAgeGatePopupAsync() => Made(CreateAndInitialize<AgeGatePopup>());

        public Task<IGenericPopup> MergeSuccessPopup() => Generic("MERGE SUCCESSFUL", new[] {"Your accounts were merged."}, Ok);

        /// <summary>
        /// Chains the setters on a fresh popup; button labels keep the order given, and passing
        /// none makes a popup without buttons.
        /// </summary>
        private Task<IGenericPopup> Generic(string title, string[] lines, params string[] buttons)
        {
            return Made(NewGenericPopup().WithTitle(title).WithText(lines).WithButtons(buttons));
        }

        /// <summary>
        /// Every generic popup gets the sound manager and log sender; other popup types come from
        /// CreateAndInitialize directly.
        /// </summary>
        private GenericPopup NewGenericPopup()
        {
            return CreateAndInitialize(n => new GenericPopup(n, _soundManager, _logSender));
        }

        /// <summary>
        /// Loads the scene at the path and casts it to a ContainerNode (a scene of another type
        /// makes the cast throw), then wraps it with the sound manager and initializes it.
        /// </summary>
        private ITopPanel TopPanel(string path)
        {
            return Initialized(new TopPanelUiControl((ContainerNode) LoadScene(path, typeof(ContainerNode)), _soundManager));
        }

        /// <summary>
        /// Runs the caller's setup on the already initialized benefit, then hands it back as a
        /// completed task typed to the interface.
        /// </summary>
        private static Task<IPurchaseBenefit> Benefit<T>(T benefit, Action<T> postInitialize) where T : IPurchaseBenefit
        {
            postInitialize(benefit);
            return Task.FromResult<IPurchaseBenefit>(benefit);
        }

        /// <summary>
        /// Initializes the control and returns the same instance so it can be used inline.
        /// </summary>
        private static T Initialized<T>(T control) where T : UiControl
        {
            control.Initialize();
            return control;
        }

        /// <summary>
        /// Wraps a built view in an already completed task, so awaiting callers continue at once;
        /// nothing is deferred.
        /// </summary>
        private static Task<T> Made<T>(T view)
        {
            return Task.FromResult(view);
        }
    }
}

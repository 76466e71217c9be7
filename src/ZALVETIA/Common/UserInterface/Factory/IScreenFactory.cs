/*
 * Declares the single point through which the UI creates popups and screens. Nearly every member
 * returns a Task of the popup type, so callers await creation before configuring or showing the
 * result. Many error and notice popups share the IGenericPopup type and differ only by which
 * member builds them, while others return concrete classes or dedicated interfaces. Some members
 * take the data the popup needs up front, such as currency info, a maintenance checker, amounts or
 * names. The two top panel members are the only synchronous ones.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Popups.PurchaseSuccessfulPopup;
using ZALVETIA.Common.UserInterface.AlwaysWinMachine;
using ZALVETIA.Common.UserInterface.Contests;
using ZALVETIA.Common.UserInterface.DailyBonus;
using ZALVETIA.Common.UserInterface.MGAP;
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Popups.AgeGate;
using ZALVETIA.Common.UserInterface.Popups.Contests;
using ZALVETIA.Common.UserInterface.Popups.InApp;
using ZALVETIA.Common.UserInterface.Popups.LevelUp;
using ZALVETIA.Common.UserInterface.Popups.Merge;
using ZALVETIA.Common.UserInterface.Popups.TotalRewardSocial;
using ZALVETIA.Common.UserInterface.TopPanel;
using Slots.Common.API.Model.Contests;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.Managers.TotalRewardSocial;
using Slots.Common.Network;

namespace ZALVETIA.Common.UserInterface.Factory
{

	/// <summary>
	/// Implementations must supply every member, so adding a popup means adding it here and in each
	/// implementation.
	/// </summary>
	public interface IScreenFactory
	{
		Task<AboutPopup> AboutPopup();

		Task<IGenericPopup> AccountRestoredOnAnotherDevicePopup();
		Task<IGenericPopup> AccountSuccessfullyRestoredPopup();

		Task<AreYouSurePaymentPopup> AreYouSurePaymentPopup(CoinsCurrencyInfo coinsCurrencyInfo);
		Task<AppForceUpdatePopup> AppForceUpdatePopup();
        Task<AppSoftUpdatePopup> AppSoftUpdatePopup();

		Task<BeSocialPopup> BeSocialPopup();
		Task<BonusRecoveryPopup> BonusRecoveryPopup();
		Task<IBuyXpMultiplierPopup> BuyDoubleXpPopup();
		Task<IBuyXpMultiplierPopup> BuyTripleXpPopup();
		Task<IGenericPopup> CannotRemoveMachinePopup(string gameName);
		Task<IGenericPopup> ClipboardSuccessPopup();

		Task<IGenericPopup> CollectionAllCouponsFailedPopup();

		Task<ContestEnterForSaUserPopup> ContestEnterForSaUserPopup();
		Task<ContestEnterPopup> ContestEnterPopup();
		Task<ContestFinishedPopup> ContestFinishedPopup();
		Task<ContestFinishedWinPopup> ContestFinishedWinPopup();

		Task<IEmailRecordInAppPopup> EmailRecordInAppPopupAsync(string backgroundImageUrl);
		Task<ICouponCollectionPopup> CreateCouponCollectionPopup(long coinsAmount);

        Task<IDailyBonusScreen> DailyBonusAsync();

		/// <summary>
		/// errorTitle is optional, so callers may pass only the error text.
		/// </summary>
		Task<IGenericPopup> DeeplinkBonusErrorPopup(string errorText, string errorTitle = "");
		Task<IGenericPopup> DeeplinkBonusPopup(long amount);
		Task<IGenericPopup> DownloadOnMeteredConnection();
		Task<IGenericPopup> ExitPopup();
		Task<IGenericPopup> GetGenericPopup();

		Task<GoldenRoomUnlockedPopup> GoldenRoomUnlockedPopup();

        Task<KeepFavoriteGamesPopup> KeepFavoriteGamesPopup();

		Task<LogoutPopup> LogoutPopup();

		Task<MachineDownloadingPopup> MachineDownloadingPopup();

        /// <summary>
        /// The return type is written with a namespace prefix instead of relying on the using
        /// directives, which fixes which MachineDownloadPopup type is returned.
        /// </summary>
        Task<UI.UserInterface.Popups.MachineDownloadPopup> MachineDownloadPopup();

		Task<MachineManagementInfoPopup> MachineManagementInfoPopup();
		Task<MachineRemovePopup> MachineRemovePopup();

		Task<MaintenanceModePopup> MaintenanceModePopup(MaintenanceChecker maintenanceChecker);

		Task<IGenericPopup> MergeLimitReachedPopup();

		/// <summary>
		/// This is a read-only property rather than a method, so callers await MergeOldUserPopup
		/// without parentheses; whether each read builds a new popup depends on the implementation.
		/// </summary>
		Task<MergeUserPopup> MergeOldUserPopup { get; }

		Task<IGenericPopup> MGAPDuringBonusGame();
		Task<MGAPScreen> MGAPScreen();

        Task<AwmScreen> AlwaysWinMachineScreen();

		Task<NewMachineUnlockedPopup> NewGameUnlockedPopup();

		Task<ILevelUpPopup> LevelUpPopup();

		/// <summary>
		/// canRetry is optional and true when omitted, as in AssetsOnTheWayPopup and
		/// SocialNetworkErrorPopup. When a call goes through this interface, the default is taken
		/// from this declaration at the call site.
		/// </summary>
		Task<IGenericPopup> NoInternetConnectionPopup(bool canRetry = true);

        Task<IGenericPopup> AssetsOnTheWayPopup(bool canRetry = true);

		Task<IGenericPopup> SocialNetworkErrorPopup(bool canRetry = true);

		Task<IGenericPopup> LoginErrorPopup();

		Task<IGenericPopup> NotEnoughStoragePopup();
		Task<IGenericPopup> OfferIsNotValidRightNow();
		Task<IGenericPopup> PlayingAroundPopup();
		Task<IGenericPopup> PPUpgradedPopup();

		Task<IGenericPopup> OperationFailedPopup();

		Task<IGenericPopup> PurchaseFailedPopup();
		Task<IGenericPopup> PurchaseInProgressPopup();
		Task<IGenericPopup> PurchaseRestoredPopup();
		Task<ICustomPurchaseSuccessfulPopup> CustomPurchaseSuccessfulPopup();
		/// <summary>
		/// All purchase benefit members return the shared IPurchaseBenefit type and differ in what
		/// they take: a long for coins, a double percent for coupons, and ints for the rest.
		/// </summary>
		Task<IPurchaseBenefit> PurchaseCoinsBenefitScreen(long coins);
		/// <summary>
		/// trsStatus is nullable, so a status point benefit can be requested without a
		/// TrsStatusType.
		/// </summary>
		Task<IPurchaseBenefit> PurchaseStatusPointBenefitScreen(int statusPoints, TrsStatusType? trsStatus);
		Task<IPurchaseBenefit> PurchaseCouponBenefitScreen(double percent);
		Task<IPurchaseBenefit> PurchaseExtraPicksBenefitScreen(int picksAmount);
		Task<IPurchaseBenefit> PurchaseExtraKeysBenefitScreen(int keysAmount);
		Task<IPurchaseBenefit> PurchaseExtraWheelsBenefitScreen(int wheelsAmount);
		Task<IPurchaseBenefit> PurchaseExtraWaterBenefitScreen(int waterAmount);
		Task<IPurchaseBenefit> PurchaseExtraMailBenefitScreen(int mailsAmount);
		Task<IPurchaseBenefit> PurchaseSwapPassBenefitScreen(int swapAmount);
		Task<IPurchaseBenefit> PurchaseTreasureHuntExtraWheelsBenefitScreen(int wheelsAmount);
		Task<IPurchaseBenefit> PurchaseSkipMissionCardBenefitScreen(int cardAmount);
		Task<IGenericPopup> PurchaseSuccessfulPopup();

		Task<IGenericPopup> RestorationTokenExpired();
		Task<IGenericPopup> RestorationTokenSameDevice();
		Task<IGenericPopup> RestorationTokenWasAlreadyUsed();
		Task<IGenericPopup> SessionExpiredPopup();
		Task<IGenericPopup> SocialNetworkTryReloginPopup();

		Task<IGenericPopup> RestartApplicationPopup();

		Task<UnauthorizedPopup> UnauthorizedPopup();

		Task<IReconnectPopup> ReconnectPopup();

		Task<IGenericPopup> SomethingWentWrongPopup();
		Task<IGenericPopup> AssetsUpdateFailPopup();

		/// <summary>
		/// Unlike the popup members, these return the panel directly rather than a Task, one for
		/// each screen orientation.
		/// </summary>
		ITopPanel TopPanelLandscape();
		ITopPanel TopPanelPortrait();

		Task<ITrsWelcomePopup> TotalRewardForNewUserSecondSessionWelcomePopup();
		Task<TotalRewardPopup> TotalRewardPopup();

		Task<IGenericPopup> UpdateGooglePlayStorePopup(); 
        Task<IGenericPopup> UpdateIsRecommendedPopup();
		Task<IGenericPopup> UpdateIsRequiredPopup();
		Task<IGenericPopup> MachineHardUpdatePopup(string slotName);
		Task<IGenericPopup> UpdateToPlay();

		Task<WelcomePopup> WelcomePopup();
		Task<WhyPopup> WhyPopup();
		Task<IGenericPopup> GetPurchaseRecoveredPopup(string text);
		Task<IGenericPopup> LimitedMyFriendsPopup();
		Task<IGenericPopup> LimitedHisFriendsPopup();
		Task<IGenericPopup> TheRequestNoLongerValidPopup();
		Task<IGenericPopup> AlreadyPendingPopup();
		Task<ScreenLockPopup> ScreenLockPopup(bool screenLockOff);
		Task<IGenericPopup> CustomerSupportPopup();
        Task<AgeGatePopup> GetAgeGatePopupAsync();
		Task<IGenericPopup> MergeSuccessPopup();
	}

}

/*
 * Declares the behaviour behind one inbox entry. IListItemHandlingStrategiesFactory makes a
 * strategy from an IInboxEntity, SetupViewData hands it the IInboxUiControl that shows the entry,
 * and each Handle method then answers one user action on that entry. Most handlers get the
 * IInboxTabContentPane that holds the entry, and some also get the request facade, screen factory,
 * coupons manager or view context the action needs. The strategy extends IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.TelraniaSocialNetwork;
using ZALVETIA.Common.Model.Utils;
using ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls;
using ZALVETIA.Common.UserInterface.Factory;
using ZALVETIA.Common.UserInterface.UserCenter.Inbox;
using ZALVETIA.Common.Model.Inbox.ItemManagers;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.Model.Inbox
{
	public interface IInboxItemHandlingStrategy : IDisposable
	{
		/// <summary>
		/// The control passed here is of the kind IInboxUiControlsMapping creates for a data type,
		/// so the strategy fills whatever control was chosen for its entity.
		/// </summary>
		void SetupViewData(IInboxUiControl inboxUiControl);

		/// <summary>
		/// Gets no tab pane, only a view context and the request facade.
		/// </summary>
		Task HandleApply(IViewContext viewContext, ILantavexRequestFacade requestFacade);

		Task HandleIgnore(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade, IScreenFactory screenFactory);

		/// <summary>
		/// The only handler here whose result is a PsnResponseResult, so the caller can see how the
		/// accept request ended.
		/// </summary>
		Task<PsnResponseResult> HandleAccept(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade, IScreenFactory screenFactory);

		/// <summary>
		/// Also needs an ICouponsManager, which no other handler receives.
		/// </summary>
		Task HandleSendCoins(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade,
			ICouponsManager couponsManager, IViewContext viewContext);

		Task HandleCollect(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade, IViewContext viewContext);

		/// <summary>
		/// This handler and the next three return void rather than Task, so callers cannot await
		/// them or observe their failures.
		/// </summary>
		void HandleBuyPersonalOffer(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade);

		void HandleCollectAll(IInboxTabContentPane tabContentPane);

		void HandleAcceptAll(IInboxTabContentPane tabContentPane);

		/// <summary>
		/// Takes the new open or closed state of the drop-down as a bool.
		/// </summary>
		void HandleDropDownBoxState(IInboxTabContentPane tabContentPane, bool state);

		Task HandleUserProfileDetails(ILantavexRequestFacade requestFacade, ZALVETIA.Common.Model.UserCenter.UserProfile.IUserViewProfileManager userViewProfileManager, IViewContext viewContext);

		/// <summary>
		/// Returns a string to the caller once the collect and gift-back work finishes.
		/// </summary>
		Task<string> HandleCollectAndGiftBack(IInboxTabContentPane tabContentPane, ILantavexRequestFacade requestFacade, IViewContext viewContext);

		/// <summary>
		/// Returns the friends involved as IGameFriend items, and takes only the tab pane.
		/// </summary>
		Task<IEnumerable<Slots.Common.Friends.IGameFriend>> HandleCollectAllAndGiftBack(IInboxTabContentPane tabContentPane);

		/// <summary>
		/// From here each handler takes only the tab pane, so any facade or service it needs has to
		/// come from the strategy itself and not from the call.
		/// </summary>
		Task HandleOpenPackage(IInboxTabContentPane tabContentPane);
		Task HandleOpenCraftingBox(IInboxTabContentPane tabContentPane);
		Task HandleCollectCoinsAsync(IInboxTabContentPane tabContentPane);
		Task HandleCollectTicketsAsync(IInboxTabContentPane tabContentPane);
		Task HandleExtraPicksClaimAsync(IInboxTabContentPane tabContentPane);
		Task HandleGoToPaymentPageAsync(IInboxTabContentPane tabContentPane);
		Task HandleCountdownCompletedAsync(IInboxTabContentPane tabContentPane);
		Task HandlePlayVideoAdsAsync(IInboxTabContentPane tabContentPane);
		Task HandleActivateBombStrikeBonusAsync(IInboxTabContentPane tabContentPane);
		Task HandleTreatPointsCollectAsync(IInboxTabContentPane tabContentPane);
		Task HandleExternalBonusGameClaimAsync(IInboxTabContentPane tabContentPane);
		Task HandlePetAccessoryCollectAsync(IInboxTabContentPane tabContentPane);
		Task HandleScratchCardCollectAsync(IInboxTabContentPane tabContentPane);
		Task HandleChallenges2BarPointsCollectAsync(IInboxTabContentPane tabContentPane);
		Task HandleSnapsBoosterCollectAsync(IInboxTabContentPane tabContentPane);
		Task HandleSnapsAnimalRevealAsync(IInboxTabContentPane tabContentPane);
	}
}

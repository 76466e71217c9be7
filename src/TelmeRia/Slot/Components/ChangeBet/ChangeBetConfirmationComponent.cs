/*
 * Sits between a footer bet change request and its application. The popup is skipped, and the
 * change applied at once, when a subclass turns the popup off or the request asks to go to a limit
 * the total feature value already sits at, and IsBetValid agrees. Otherwise it sends
 * PopupIsOpened, shows a confirmation popup, and applies the change through PerformBetChange only
 * if the player confirmed. It then sends PopupIsClosed either way. Initialize must run before any
 * request is handled.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.Components.ChangeBet.Popup;
using Slots.Common;
using FooterEvents = TelmeRia.Slot.Events.FooterEvents;

namespace TelmeRia.Slot.Components.ChangeBet
{
	internal class ChangeBetConfirmationComponent : AutoSpinAnimationComponent, IListener<FooterEvents.BetChangeRequest>
	{
		private SlotPopupController _popupController;
		protected IEventAggregator _eventAggregator;

		protected virtual bool IsNeedShowPopup => true;

		public ChangeBetConfirmationComponent(FooterComponent footerComponent) : base(footerComponent)
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			_popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
			_eventAggregator = MachineEnvironment.EventAggregator;
		}

		/// <summary>
		/// Skips when asking for max bet while already at the maximum.
		/// </summary>
		private bool IsCanSkipMaxBet(BetChangeType type) =>
			type == BetChangeType.MaxBet && _gameFeatureManager.TotalFeatureValue == _gameFeatureManager.MaxFeatureValue;

		private bool IsCanSkipIncreaseMax(BetChangeType type) =>
			type == BetChangeType.IncreaseMax && _gameFeatureManager.TotalFeatureValue == _gameFeatureManager.MaxFeatureValue;

		/// <summary>
		/// Skips when asking to decrease to the minimum while already there.
		/// </summary>
		private bool IsCanSkipDecreaseMax(BetChangeType type) =>
			type == BetChangeType.DecreaseMax && _gameFeatureManager.TotalFeatureValue == _gameFeatureManager.MinFeatureValue;

		private bool IsCanSkipPopup(BetChangeType type) =>
			!IsNeedShowPopup
			|| IsCanSkipMaxBet(type)
			|| IsCanSkipIncreaseMax(type)
			|| IsCanSkipDecreaseMax(type);

		/// <summary>
		/// The handler returns at its first await, and the rest runs when the popup closes.
		/// </summary>
		public async void Handle(FooterEvents.BetChangeRequest message)
		{
			if (IsCanSkipPopup(message.BetChangeType) && IsBetValid())
			{
				message.ChangeBetAction();
				return;
			}

			_eventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

			if (await ShowPopupAsync())
			{
				// BetId is read after the popup closes.
				PerformBetChange(message.ChangeBetAction, _gameFeatureManager.BetId);
			}

			_eventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
		}

		protected virtual bool IsBetValid() => true;

		protected virtual void PerformBetChange(Action changeBetAction, int currentBetId)
		{
			changeBetAction();
		}

		protected async Task<bool> ShowPopupAsync()
		{
			var popup = await CreatePopup();
			bool result = false;

			// The result is read once ShowAsyncV3 completes. It is true only if OnConfirmed fired
			// before then.
			popup.OnConfirmed += () => result = true;

			await _popupController.ShowAsyncV3(popup);

			return result;
		}

		protected virtual async Task<ChangeBetConfirmationPopup> CreatePopup() =>
			await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<ChangeBetConfirmationPopup>();
	}
}

/*
 * Ties the Domino panel to bet levels. Initialization turns the start response's denomination ids
 * into a sorted list of bet values, and each bet change maps the current bet to a level: the
 * number of values that bet reaches. The level sets the domino count shown on the panel, turns on
 * the gold domino at the top level, and decides whether upgrading is allowed. An upgrade request
 * raises the level by one, applies that bet and broadcasts BetChanged, while reel, auto-spin and
 * popup events switch the upgrade button on and off.
 */
namespace TelmeRia.Shared.Slot.Components.DominoFeature
{
	using System.Collections.Generic;

	using TelmeRia.Core.BaseGame;
	using TelmeRia.Core.ReelNetAPI;
	using TelmeRia.Shared.Managers;
	using TelmeRia.Shared.Slot.Components.DominoFeature.Panel;
	using TelmeRia.Shared.Slot.Events;
	using TelmeRia.Slot;
	using TelmeRia.Slot.Common.Denomination;
	using TelmeRia.Slot.Components;
	using TelmeRia.Slot.Events;

	using Slots.Common;
	using ReelsEvents = TelmeRia.Slot.Events.ReelsEvents;
	using BetEvents = TelmeRia.Slot.Events.BetEvents;
	using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

	internal class DominoDenominationComponent : ListenerSlotComponent
		, IListener<DominoEvents.UpgradeBetEvent>
		, IListener<BetEvents.BetChanged>
		, IListener<AutoSpinEvents.End>
		, IListener<AutoSpinEvents.Start>
		, IListener<ReelsEvents.Accelerate>
		, IListener<ReelsEvents.Stop>
		, IListener<SlotEvents.PopupIsOpened>
		, IListener<SlotEvents.PopupIsClosed>
	{
		#region Fields
		private GameFeatureManager _betManager;

		private IList<int> _betIds;
		/// <summary>
		/// Filled and sorted ascending in Initialize, so index level-1 holds the bet for a given
		/// level.
		/// </summary>
		private readonly List<double> _betValues = new List<double>();

		private int _currentDominoesCount;

		private readonly DominoPanelComponent _panel;
		private readonly IDenominationHelper _denominationHelper;

		/// <summary>
		/// Current level, from 0 up to _betValues.Count; it starts as the helper's undefined value
		/// until a level is read or computed.
		/// </summary>
		private int _lastDenomination;
		private bool _isMaxDenomination;

		private bool _isAutoSpins;
		#endregion
		#region Constructor
		public DominoDenominationComponent(
			IDenominationHelper denominationHelper
			, DominoPanelComponent panel
			)
		{
			_panel = panel;
			_denominationHelper = denominationHelper;
			_lastDenomination = _denominationHelper.UndefinedDenomination;
		}
		#endregion

		public override void Initialize()
		{
			base.Initialize();

			_betManager = MachineEnvironment.BetManager;

			_betIds = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse.GetDenominationFeature();

			//Initialize betValues here to avoid potential exception.
			foreach (var id in _betIds)
			{
				_betValues.Add(_betManager.GetBetValue(id));
			}

			_betValues.Sort();
		}

		public override void Subscribe()
		{
			base.Subscribe();

			GameStateMachine.InitGame.ParamedEntering += OnInitGameParamedEntering;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.InitGame.ParamedEntering -= OnInitGameParamedEntering;
			}
			base.Unsubscribe();
		}

		private void OnInitGameParamedEntering(SpinResponse current, SpinResponse previous)
		{
			// Detaches itself, so the level is restored only on the first InitGame entry.
			GameStateMachine.InitGame.ParamedEntering -= OnInitGameParamedEntering;

			_lastDenomination = _denominationHelper.GetLastDenomination(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);

			// With no stored level, the level is derived from the current feature value instead.
			if (_lastDenomination == _denominationHelper.UndefinedDenomination)
			{
				var itemsCount = GetDominoItemsCount(_betManager.FeatureValue);
				SetDenominationState(itemsCount);
			}
		}

		public void Handle(DominoEvents.UpgradeBetEvent message)
		{
			// Already at the top level, so there is nothing left to upgrade to.
			if (_lastDenomination == _betValues.Count)
			{
				return;
			}
			_lastDenomination++;

			var bet = _betValues[_lastDenomination - 1];

			// The cast to int drops any fraction of the bet value.
			_betManager.SetFeatureValue((int)bet);

			MachineEnvironment.EventAggregator.SendMessageAsync<BetEvents.BetChanged>(
				new BetEvents.BetChanged(_betManager.FeatureValue, _betManager.TotalFeatureValue));

			SetDenominationState(_lastDenomination);
		}

		public void Handle(BetEvents.BetChanged e)
		{
			var itemsCount = GetDominoItemsCount(e.Count);
			SetDenominationState(itemsCount);
		}

		public void Handle(AutoSpinEvents.End message)
		{
			_isAutoSpins = false;

			EnableUpgradeButton(true);
		}

		public void Handle(AutoSpinEvents.Start message)
		{
			_isAutoSpins = true;

			EnableUpgradeButton(false);
		}

		public void Handle(ReelsEvents.Accelerate message)
		{
			EnableUpgradeButton(false);
		}

		public void Handle(ReelsEvents.Stop message)
		{
			EnableUpgradeButton(true);
		}

		public void Handle(SlotEvents.PopupIsOpened message)
		{
			EnableUpgradeButton(false);
		}

		public void Handle(SlotEvents.PopupIsClosed message)
		{
			EnableUpgradeButton(true);
		}

		private void EnableUpgradeButton(bool enable)
		{
			// The button stays off at the top level or during auto spins, whatever the caller asks
			// for.
			if (enable && _isMaxDenomination == false && _isAutoSpins == false)
			{
				_panel.EnableUpgradeDomino();
			}
			else
			{
				_panel.DisableUpgradeDomino();
			}
		}

		private void SetDenominationState(int itemsCount)
		{
			// At the top level the gold domino takes the place of the last item, so the shown
			// count is one less; the early return keeps repeated top-level calls from applying
			// this again.
			if (itemsCount == _betValues.Count)
			{
				if (_isMaxDenomination)
				{
					return;
				}
				_isMaxDenomination = true;
				_panel.ActivateGoldDomino();
				UpdateDominoesCountText(itemsCount - 1);
				EnableUpgradeButton(false);
			}
			else
			{
				_isMaxDenomination = false;
				_panel.DeactivateGoldDomino();
				UpdateDominoesCountText(itemsCount);
				EnableUpgradeButton(true);
			}
		}

		private void UpdateDominoesCountText(int count)
		{
			if (_currentDominoesCount == count)
			{
				return;
			}
			_currentDominoesCount = count;
			_panel.SetUpgradeDominoesAmount(count);
		}

		/// <summary>
		/// Because the values are sorted, walking down from the highest and dropping one item for
		/// each value above the bet gives the number of values the bet reaches. For example, values
		/// 1, 2, 5 with a bet of 3 give 2. The result is also stored as the current level.
		/// </summary>
		private int GetDominoItemsCount(long totalBet)
		{
			var items = _betValues.Count;

			for (var i = _betValues.Count - 1; i >= 0; i--)
			{
				if (totalBet >= _betValues[i])
				{
					break;
				}

				items--;
			}

			_lastDenomination = items;
			return items;
		}
	}
}

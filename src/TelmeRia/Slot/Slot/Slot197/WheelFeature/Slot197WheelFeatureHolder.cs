/*
 * Represents one wheel cell on screen. It holds the current feature item, maps that item's prize
 * at the cell index to a state-machine state, and writes the prize value into the node's bitmap
 * text. The panel sets the index, and prize reads use it. Bet changes rescale coin values, and a
 * mystery cell switches to its real feature when the mini game reveals the prize for its index.
 */
using System;
using System.Linq;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Events.BetEvents;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Newtonsoft.Json.Linq;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
	internal class Slot197WheelFeatureHolder
		: IWheelFeatureHolder<IWheelFeatureItem>
		, ISlot197WheelFeatureHolder
        , IListener<BetChanged>
		, IListener<Slot197Events.MysteryMiniGamePrizeShowed>
	{
		private readonly IPrizeStateHelper _helper;
		private readonly MachineEnvironment _environment;

		private readonly RandomFeatureConfig<IWheelFeatureItem> _config;

		/// <summary>
		/// A null feature means the cell is empty and shows the default state.
		/// </summary>
		private bool IsActive => Feature != null;
		private bool _isTransition;
		private bool _isMinigame;
		private int _index;

		public IWheelFeatureItem Feature { get; private set; }

		public ControlNode SceneObject { get; }

		public Slot197WheelFeatureHolder
		(
			MachineEnvironment environment, ControlNode sceneObject,
			IWheelFeatureItem feature,
			RandomFeatureConfig<IWheelFeatureItem> config,
			IPrizeStateHelper helper
		)
		{
			_config = config;
			_helper = helper;
			_environment = environment;

			SceneObject = sceneObject;
			// Runs while _index is still 0, so the first value shown reads prize 0 until a later
			// ChangeFeature or bet change refreshes it.
			ChangeFeature(feature);
		}

		public AbstractIntervalAction ChangeFeatureAndWait(IWheelFeatureItem feature)
		{
			// Here the subscription happens before the state change, while ChangeFeature
			// subscribes after posting; both leave listening on only when a feature is set.
			ConditionalSubscribe(feature);
			var action = ChangeFeatureInternal(feature);
			return SceneObject.PostStateMachineEventAndWait(action);
		}

		private void ConditionalSubscribe(IWheelFeatureItem feature)
		{
			if (feature != null)
			{
				_environment.EventAggregator.AddListener(this);
			}
			else
			{
				_environment.EventAggregator.RemoveListener(this);
			}
		}

		public void ChangeFeature(IWheelFeatureItem feature)
		{
			var action = ChangeFeatureInternal(feature);
			SceneObject.PostStateMachineEvent(action);
			ConditionalSubscribe(feature);
			SetValue();
		}

		private void SetValue()
		{
			if (Feature == null) return;
			var value = Feature.GetPrize(_index).Value;
			if (Feature.FeatureType == RandomFeatureType.Coins)
				value *= _environment.BetManager.TotalFeatureValue;
			SceneObject.FindByType<BitmapTextNode>().ForEach(x => x.TextRenderer.Text = value.ToShortenedString(4));
		}

		public void SetIndex(int cellIndex)
		{
			_index = cellIndex;
		}

		private string ChangeFeatureInternal(IWheelFeatureItem feature)
		{
			Feature = feature;
			var state = GetFeatureState();
			_isTransition = false;
			return state;
		}

		public string GetFeatureState()
		{
			// The checks run in priority order: no feature, transition, unrevealed mystery, then
			// prize type, with unknown types falling back to the mystery state.
			if (!IsActive)
				return "default";
			if (_isTransition)
				return "transition";

			var currentPrize = Feature.GetPrize(_index);
			// During a mini game the mystery mask is skipped, so the real prize type's state is
			// returned.
			if (currentPrize.Mystery && !_isMinigame)
				return _helper.MysteryStateId;

			switch (currentPrize.Type)
			{
				case PrizeType.Coins:
					return _helper.CoinsStateId;
				case PrizeType.FreeSpin:
					return _helper.FreeSpinsStateId;
				case PrizeType.Jackpot:
					return _helper.GetJackpotState(currentPrize.Value);
				default:
					return _helper.MysteryStateId;
			}
		}

		public void Handle(BetChanged message)
		{
			// Only coin features depend on the bet; ConditionalSubscribe adds this listener only
			// when a feature is set.
			if (Feature.FeatureType == RandomFeatureType.Coins)
			{
				SetValue();
			}
		}

		public void SetReadyForMiniGame()
		{
			_isMinigame = true;
			SceneObject.PostStateMachineEvent("transition");
		}

		public void Handle(Slot197Events.MysteryMiniGamePrizeShowed message)
		{
			// A holder reacts only to the reveal for its own cell index, and only after
			// SetReadyForMiniGame marked it.
			if (_isMinigame && _index == message.Index)
			{
				if (Feature.FeatureType == RandomFeatureType.MysteryGame)
				{
					// The feature is swapped before the state is read, and _isMinigame is cleared
					// last so GetFeatureState still skips the mystery mask.
					ClearFeatureMysteryStatus();
					var state = GetFeatureState();
					SceneObject.PostStateMachineEvent(state);
					_isMinigame = false;
				}
			}
		}

		private void ClearFeatureMysteryStatus()
		{
			// Prize types other than coins, jackpot and free spins keep the current feature; First
			// throws if the config lacks the matching type.
			switch (Feature.GetPrize(_index).Type)
			{
				case PrizeType.Coins:
					var coins = _config.Features.First(f => f.FeatureType == RandomFeatureType.Coins);
					ChangeFeature(coins);
					break;
				case PrizeType.Jackpot:
					var jackpotItem = _config.Features.First(f => f.FeatureType == RandomFeatureType.Jackpots);
					ChangeFeature(jackpotItem);
					break;
				case PrizeType.FreeSpin:
					var freeSpins = _config.Features.First(f => f.FeatureType == RandomFeatureType.FreeSpins);
					ChangeFeature(freeSpins);
					break;
			}
		}
	}
}

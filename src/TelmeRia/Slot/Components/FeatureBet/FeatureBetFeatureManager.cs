/*
 * Bet manager that scales feature values by a selected feature bet multiplier. After the start
 * response loads the list of feature bet options, the subclass picks the current one, and then the
 * base setup runs. Changing FeatureBetId sends a general bet change and a feature bet change, but
 * only when the id actually changes.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Slot;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using BetEvents = TelmeRia.Slot.Events.BetEvents;
using StartGameResponse = TelmeRia.Core.ReelNetAPI.StartGameResponse;

namespace TelmeRia.Slot.Components.FeatureBet
{
	internal abstract class FeatureBetFeatureManager : StaticLinesBetManager
	{
		protected int _featureBetId;

		protected abstract FeatureBetMultiplierItem CurrentFeatureBet { get; }

		protected abstract void InitializeCurrentFeatureBet();

		public int FeatureBetId
		{
			get => _featureBetId;
			set
			{
				// Setting the same id sends no events.
				if (value != _featureBetId)
				{
					_featureBetId = value;
					// The general bet event goes first, then the feature bet event that
					// FeatureBetComponent listens for.
					_eventAggregator.SendMessage(
						new BetEvents.BetChanged(FeatureValue, TotalFeatureValue));
					_eventAggregator.SendMessage(new FeatureBetEvents.BetChanged());
				}
			}
		}

		/// <summary>
		/// The cast to int drops any fractional part of BetValue.
		/// </summary>
		public int FeatureBetValue => (int)CurrentFeatureBet.BetValue;

		public IList<FeatureBetMultiplierItem> FeatureBetValues { get; set; }

		/// <summary>
		/// For example, a FeatureValue of 50 with a FeatureBetValue of 2 gives 100.
		/// </summary>
		public override long TotalFeatureValue => FeatureValue * FeatureBetValue;

		/// <summary>
		/// MinFeature is cast to long first, so the product is computed in long. For example, 10 ×
		/// 2 × 3 gives 60.
		/// </summary>
		public override long MinFeatureValue => (long)MinFeature * FeatureBetValue * Multiplier;

		public int GetBetMultiplierId() => CurrentFeatureBet.BetId;

		protected FeatureBetFeatureManager(ICurrentSlotIdStorage slotIdStorage,
										IGameSession gameSession,
										IEventAggregator eventAggregator) : base(slotIdStorage, gameSession, eventAggregator)
		{
		}

		public override void PostConstruction(StartGameResponse startConfig)
		{
			// The options must be loaded before InitializeCurrentFeatureBet, and both happen
			// before base.PostConstruction.
			FeatureBetValues = startConfig.SpinResponse.GetFeatureBetFeature();
			InitializeCurrentFeatureBet();
			base.PostConstruction(startConfig);
		}
	}
}

/*
 * Assembles the super-bonus popup data from the first count feature of the current spin response,
 * the bonus config's sector mappings and the average bet. GetCountFeature falls back to a
 * config-based default item when the response has none and guarantees a non-null points list, so
 * GetData can project points without null checks. Each point is used as a key into SectorMappings
 * to produce the active sectors.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Bonus;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot277.SuperBonus
{
	public class Slot277SuperBonusDataProvider
	{
		private readonly Slot277BonusConfig _bonusConfig;
		private readonly IAverageBetDataProvider _dataProvider;
		private readonly IResponseProvider<SpinResponse> _responseProvider;

		public Slot277SuperBonusDataProvider(
			Slot277BonusConfig bonusConfig, 
			IAverageBetDataProvider dataProvider,
			IResponseProvider<SpinResponse> responseProvider)
		{
			_bonusConfig = bonusConfig;
			_dataProvider = dataProvider;
			_responseProvider = responseProvider;
		}

		public Slot277SuperBonusPopupDto GetData()
		{
			var featureCountItem = GetCountFeature();
			return new Slot277SuperBonusPopupDto()
			{
				ActiveSectors = featureCountItem.points.Select(i => _bonusConfig.SectorMappings[i]),
				FreeSpinsLeft = featureCountItem.count,
				AverageBet = _dataProvider.GetAverageBet()
			};
		}

		public CountItem GetCountFeature()
		{
			// Reads Current without a null check, so a current spin response must exist; only the
			// first count feature is used.
			var featureCountItem = _responseProvider.Current.GetCountFeatures().FirstOrDefault();
			if (featureCountItem == null)
			{
				// With no count feature, the popup shows the config's default free-spin count and
				// no active sectors.
				featureCountItem = GetDefaultCountFeature();
			}
			if (featureCountItem.points == null)
			{
				featureCountItem.points = new List<int>();
			}
			return featureCountItem;
		}

		private CountItem GetDefaultCountFeature()
		{
			return new CountItem
			{
				count = _bonusConfig.DefaultFreeSpinsToSuperBonusCount,
				points = new List<int>()
			};
		}
	}
}

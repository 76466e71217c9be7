/*
 * Chooses which reel engine serves the current spin. Outside free spins it always gives engine 0;
 * during free spins it looks up the engine for the response's active game zone in the free spins
 * config's index mapping.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
namespace TelmeRia.Slot.Slot.Slot283.IconRemover
{
	public class Slot283EngineIndexDataProvider : ISlot283EngineIndexDataProvider
	{
		private readonly IResponseProvider<SpinResponse> _responseProvider;

		private readonly Slot273FreeSpinsConfig _freeSpinConfig;

		private readonly ICondition _isInFreeSpins;

		public Slot283EngineIndexDataProvider(IResponseProvider<SpinResponse> responseProvider, Slot273FreeSpinsConfig freeSpinConfig, IConditionProvider conditionProvider)
		{
			_responseProvider = responseProvider;
			_freeSpinConfig = freeSpinConfig;
			_isInFreeSpins = conditionProvider.GetCondition<ICondition>("IsFreeSpins");
		}

		public int GetEngineIndex()
		{
			if (_isInFreeSpins.IsSatisfied())
			{
				// The zone read from the current response is used as the key into
				// FreeSpinsIndexMapping.
				int activeGameZone = _responseProvider.Current.GetActiveGameZone(0);
				return _freeSpinConfig.FreeSpinsIndexMapping[activeGameZone];
			}
			return 0;
		}
	}
}

/*
 * Builds the free-spins start data from the current and previous spin responses, the free-spin
 * calculator and two named conditions.
 */
namespace TelmeRia.Slot.Slot.Slot292.FreeSpins
{
	using Core.Conditions;
	using Core.ReelNetAPI;
	using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;

	public class Slot292FreeSpinsStartDataProvider
	{
		private readonly IFreeSpinCalculator _freeSpinCalculator;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly ICondition _isSuperFreeSpins;
		private readonly ICondition _isFreeSpinsReTrigger;

		public Slot292FreeSpinsStartDataProvider(
			IConditionProvider conditionProvider,
			IFreeSpinCalculator freeSpinCalculator,
			IResponseProvider<SpinResponse> responseProvider)
		{
			_freeSpinCalculator = freeSpinCalculator;
			_responseProvider = responseProvider;
			// The conditions are resolved by name once here but evaluated on each GetData call, so
			// the flags reflect the state at that moment.
			_isSuperFreeSpins = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
			_isFreeSpinsReTrigger = conditionProvider.GetCondition<ICondition>("IsFreeSpinsReTrigger");
		}

		public Slot292FreeSpinsStartDto GetData()
		{
			// The awarded amount is derived from both responses by the calculator.
			var freeSpinsAmount = _freeSpinCalculator.CalculateFreeSpinsQuantity(_responseProvider.Current,
				_responseProvider.Previous);
			// With no previous response the current count falls back to 0. Current is read without
			// a null check, so it must be set before GetData is called.
			return new Slot292FreeSpinsStartDto(_responseProvider.Previous?.CurrentFreeSpins ?? 0,
				_responseProvider.Current.TotalFreeSpins, freeSpinsAmount, _responseProvider.Current.freeSpinModeId,
				_isSuperFreeSpins.IsSatisfied(), _isFreeSpinsReTrigger.IsSatisfied());
		}
	}
}

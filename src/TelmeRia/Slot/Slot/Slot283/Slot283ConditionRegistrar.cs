/*
 * Registers this slot's named conditions with a condition provider so that other components can
 * look them up by name. Most of them read the spin responses held by the injected response
 * provider. The win-tier conditions only test the current response's WinType, and all but
 * BonusToSuperWin also require the current response to be a bonus.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283ConditionRegistrar : IConditionRegistrar
	{
		private readonly IResponseProvider<SpinResponse> _responseProvider;

		public Slot283ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
		{
			_responseProvider = responseProvider;
		}

		public void RegisterConditions(IConditionProvider conditionProvider)
		{
			// The generic free-spins-end check is wrapped with the response provider so that it
			// can be registered as a plain ICondition that reads the provider's responses itself.
			ICondition isFreeSpinsEnd = ConditionExtensions.WrapWithProvider(new IsFreeSpinsEnd<SpinResponse>(), _responseProvider);
			conditionProvider.RegisterCondition("IsFreeSpinsEnd", isFreeSpinsEnd);
			// This is true only when there is no previous response and the current one is a bonus.
			// That is the case where the first response seen already sits inside a bonus.
			conditionProvider.RegisterCondition("IsBonusRecovery", new FuncCondition(() => _responseProvider.Previous == null && _responseProvider.Current.IsBonus));
			// The previous response is ignored, and this check does not require IsBonus, unlike
			// the three conditions below it.
			ResponseFuncCondition<SpinResponse> bonusToSuperWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsSuperWin(current.WinType));
			conditionProvider.RegisterCondition("BonusToSuperWin", bonusToSuperWin);
			ResponseFuncCondition<SpinResponse> beforeBonusBigWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsBigWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusBigWin", beforeBonusBigWin);
			ResponseFuncCondition<SpinResponse> beforeBonusMegaWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsMegaWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusMegaWin", beforeBonusMegaWin);
			ResponseFuncCondition<SpinResponse> beforeBonusSuperWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsSuperWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusSuperWin", beforeBonusSuperWin);
			IsBonus<SpinResponse> isBonus = new IsBonus<SpinResponse>();
			conditionProvider.RegisterCondition("IsBonus", isBonus);
		}
	}
}

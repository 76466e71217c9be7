/*
 * Registers named conditions that the game flow can query. Two conditions detect recovery: no
 * previous spin response exists yet and the start-game response reports a bonus, and the first of
 * them also needs free spins in the current spin. Two more fire on a big or mega win only when the
 * spin's free-spin total is zero. MinimumFeatureBet is registered as always false.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot281
{
	public class Slot281ConditionRegistrar : IConditionRegistrar
	{
		private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
		private readonly IStartGameResponseProvider _startGameResponseProvider;

		public Slot281ConditionRegistrar(IResponseProvider<SpinResponse> spinResponseProvider, IStartGameResponseProvider startGameResponseProvider)
		{
			_spinResponseProvider = spinResponseProvider;
			_startGameResponseProvider = startGameResponseProvider;
		}

		public void RegisterConditions(IConditionProvider conditionProvider)
		{
			// false == (Previous != null) holds only when Previous is null, meaning no earlier
			// spin response is known; the start-game Response must already be set when the
			// condition is checked.
			ResponseFuncCondition<SpinResponse> responseFuncCondition = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => false == (_spinResponseProvider.Previous != null) && _startGameResponseProvider.Response.HasBonus && current.FreeSpins.Count > 0);
			conditionProvider.RegisterCondition("IsBonusAndFreeSpinsRecovery", responseFuncCondition);
			conditionProvider.RegisterCondition("MinimumFeatureBet", new FuncCondition(() => false));
			conditionProvider.RegisterCondition("IsBonusRecovery", new FuncCondition(() => false == (_spinResponseProvider.Previous != null) && _startGameResponseProvider.Response.HasBonus));
			// For example, a big win with TotalFreeSpins 3 does not match, while the same win with
			// 0 does.
			ResponseFuncCondition<SpinResponse> bonusToBigWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsBigWin(current.WinType) && current.TotalFreeSpins == 0);
			conditionProvider.RegisterCondition("BonusToBigWin", bonusToBigWin);
			ResponseFuncCondition<SpinResponse> bonusToMegaWin = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsMegaWin(current.WinType) && current.TotalFreeSpins == 0);
			conditionProvider.RegisterCondition("BonusToMegaWin", bonusToMegaWin);
		}
	}
}

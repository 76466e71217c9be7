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

		/// <summary>
		/// Registers the conditions that other components look up by name, so each string key here
		/// must match the lookups exactly, such as "IsFreeSpinsEnd" in the footer sender.
		/// </summary>
		public void RegisterConditions(IConditionProvider conditionProvider)
		{
			ICondition value = ConditionExtensions.WrapWithProvider(new IsFreeSpinsEnd<SpinResponse>(), _responseProvider);
			conditionProvider.RegisterCondition("IsFreeSpinsEnd", value);
			// True only for the first response in a session that is already a bonus, meaning play
			// resumed inside a bonus. Current is read without a null check, so it must be set
			// before this is evaluated.
			conditionProvider.RegisterCondition("IsBonusRecovery", new FuncCondition(() => _responseProvider.Previous == null && _responseProvider.Current.IsBonus));
			// Unlike the BeforeBonus conditions, this one does not require IsBonus.
			ResponseFuncCondition<SpinResponse> value2 = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsSuperWin(current.WinType));
			conditionProvider.RegisterCondition("BonusToSuperWin", value2);
			ResponseFuncCondition<SpinResponse> value3 = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsBigWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusBigWin", value3);
			ResponseFuncCondition<SpinResponse> value4 = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsMegaWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusMegaWin", value4);
			ResponseFuncCondition<SpinResponse> value5 = new ResponseFuncCondition<SpinResponse>((SpinResponse current, SpinResponse previous) => ExtraWinHelper.IsSuperWin(current.WinType) && current.IsBonus);
			conditionProvider.RegisterCondition("BeforeBonusSuperWin", value5);
			IsBonus<SpinResponse> value6 = new IsBonus<SpinResponse>();
			conditionProvider.RegisterCondition("IsBonus", value6);
		}
	}
}

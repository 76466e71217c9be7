/*
 * Registers the named conditions that the game checks later, each one read again at check time
 * from the current spin response, the start-game response, the slot state or the feature-bet
 * manager. Some conditions are built as local instances so they can be registered once and reused:
 * isFreeSpins and isBonus are registered alone and also feed IsRegularSpins. The four free-spin
 * layout conditions come from CreateCondition, which joins the free-spin phase composite with a
 * match between the regular engine's active game zone and one layout index from the free-spin
 * config.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.Extensions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Regular;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.FeatureBet;

namespace TelmeRia.Slot.Slot.Slot273
{
	internal class Slot273ConditionRegistrar : IConditionRegistrar
	{
		private readonly Slot273FreeSpinsConfig _freespinConfig;
		private readonly FeatureBetFeatureManager _featureBet;
		private readonly Slot273RegularConfig _regularConfig;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly IStartGameResponseProvider _startGameResponseProvider;
		private readonly ISlotStateProvider _stateProvider;

		public Slot273ConditionRegistrar(
			IResponseProvider<SpinResponse> responseProvider,
			IStartGameResponseProvider startGameResponseProvider,
			ISlotStateProvider stateProvider,
			Slot273RegularConfig regularConfig,
			Slot273FreeSpinsConfig freespinConfig,
			FeatureBetFeatureManager featureBet)
		{
			_regularConfig = regularConfig;
			_freespinConfig = freespinConfig;
			_featureBet = featureBet;
			_responseProvider = responseProvider;
			_startGameResponseProvider = startGameResponseProvider;
			_stateProvider = stateProvider;
		}

		/// <summary>
		/// Returns true only when none of these hold for the current response: free spins, a
		/// non-empty free-spin list, autospins, bonus or scatter; any one of them makes the spin
		/// non-regular.
		/// </summary>
		private bool IsRegularSpin(ICondition fsCondition, ICondition bonusCondition)
		{
			bool isFreeSpins = fsCondition.IsSatisfied();
			bool isBonus = bonusCondition.IsSatisfied();
			// A non-empty FreeSpins list counts as non-regular even when fsCondition itself is not
			// satisfied.
			bool hasDiscretFreeSpins = _responseProvider.Current.FreeSpins.Count > 0;
			bool isAutoSpins = _stateProvider.IsAutospins;

			return !isFreeSpins && !hasDiscretFreeSpins && !isAutoSpins && !isBonus && !_responseProvider.Current.IsScatter;
		}

		/// <summary>
		/// The lambda's second parameter is ignored; only the current response's active zone on the
		/// regular engine index is compared with freeSpinMode.
		/// </summary>
		private IResponseCondition<SpinResponse> CreateCondition(int freeSpinMode) =>
			new CompositeResponseCondition<SpinResponse>(
				false,
				GetFreeSpinsCondition(),
				new ResponseFuncCondition<SpinResponse>((c, p) => c.GetActiveGameZone(_regularConfig.RegularEngineIndex) == freeSpinMode));

		private IResponseCondition<SpinResponse> GetFreeSpinsCondition() =>
			new CompositeResponseCondition<SpinResponse>(
				true,
				new IsFreeSpinsStart<SpinResponse>(),
				new IsFreeSpins<SpinResponse>(),
				new IsFreeSpinsEnd<SpinResponse>());

		/// <summary>
		/// The win must be strictly above TotalFeatureValue: with a value of 100, a regular win of
		/// 150 passes and a win of exactly 100 fails; BigWin, MegaWin and bonus responses are
		/// always excluded.
		/// </summary>
		private bool IsRandomSoundNeedToPlay(SpinResponse response) =>
			response.WinAmount > _featureBet.TotalFeatureValue
			&& response.WinType != ExtraWinType.BigWin
			&& response.WinType != ExtraWinType.MegaWin
			&& !response.IsBonus;

		public void RegisterConditions(IConditionProvider conditionProvider)
		{
			// Wrapped with the provider so that IsRegularSpin can call IsSatisfied() with no
			// arguments against the current response.
			ICondition isFreeSpins = new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
			FuncCondition isBonus = new(() => _responseProvider.Current.IsBonus);
			// Reads the start-game response rather than the spin response, so it reflects free
			// spins that were pending when the game started.
			FuncCondition isOnStart = new(() => _startGameResponseProvider.Response.SpinResponse.FreeSpins.Count > 0);

			conditionProvider.RegisterCondition("JackpotWin", new FuncCondition<Slots.Common.API.Model.Machine.ProgressiveState>(state => state.currentProgress > 0));
			conditionProvider.RegisterCondition("JackpotUpdate", new ValueCondition<SpinResponse, int>(true));
			conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpins);
			conditionProvider.RegisterCondition("OnStartCondition", isOnStart);
			conditionProvider.RegisterCondition("MinimumFeatureBet", new FuncCondition(() => _featureBet.FeatureBetId == 0));
			// Reuses the same isFreeSpins and isBonus instances that are registered under their
			// own names.
			conditionProvider.RegisterCondition("IsRegularSpins", new FuncCondition(() => IsRegularSpin(isFreeSpins, isBonus)));
			conditionProvider.RegisterCondition("IsScatter", new FuncCondition<SpinResponse>(r => r.IsScatterTypeMinigame()));
			conditionProvider.RegisterCondition("RandomSoundPlay", new FuncCondition<SpinResponse>(IsRandomSoundNeedToPlay));
			conditionProvider.RegisterCondition("IsBonus", isBonus);
			conditionProvider.RegisterCondition("IsFreeSpinsEnd", new IsFreeSpinsEnd<SpinResponse>());
			// Needs both bonus and scatter on the same response; the previous response is ignored
			// here and in the two win-type conditions below.
			ResponseFuncCondition<SpinResponse> isBonusAndFreeSpinsRecovery =
				new((current, _) => current.IsBonus && current.IsScatter);

			conditionProvider.RegisterCondition(
				"IsBonusAndFreeSpinsRecovery",
				isBonusAndFreeSpinsRecovery);
			ResponseFuncCondition<SpinResponse> bonusToBigWinCondition =
				new((current, _) => current.WinType.IsBigWin());

			conditionProvider.RegisterCondition(
				"BonusToBigWin",
				bonusToBigWinCondition);
			ResponseFuncCondition<SpinResponse> bonusToMegaWinCondition =
				new((current, _) => current.WinType.IsMegaWin());

			conditionProvider.RegisterCondition(
				"BonusToMegaWin",
				bonusToMegaWinCondition);

			// The four layout registrations differ only in the zone index read from the free-spin
			// config.
			conditionProvider.RegisterCondition(
				"IsFreeSpins5x3",
				CreateCondition(_freespinConfig.FreeSpins5x3Index));
			conditionProvider.RegisterCondition(
				"IsFreeSpins5x4",
				CreateCondition(_freespinConfig.FreeSpins5x4Index));
			conditionProvider.RegisterCondition(
				"IsFreeSpins5x5",
				CreateCondition(_freespinConfig.FreeSpins5x5Index));
			conditionProvider.RegisterCondition(
				"IsFreeSpins5x6",
				CreateCondition(_freespinConfig.FreeSpins5x6Index));
		}
	}
}

/*
 * Builds the named predicates that Slot277 components look up by string key, and registers them
 * all with the given condition provider in one RegisterConditions call. Most predicates are
 * lambdas or method groups that read the spin response provider, the start-game response, the bet
 * manager or the top-panel counters only when they are evaluated, so they reflect whatever those
 * providers hold at that moment. Free-spin variants are told apart by comparing the response's
 * freeSpinModeId with pack ids from the base config (one id per variant) and the super config (a
 * collection per variant). Several local conditions are registered on their own and also reused
 * inside combined conditions.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Bonus;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot277
{
    public class Slot277ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly ISlotStateProvider _stateProvider;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly Slot277SuperFreeSpinsConfig _superFreeSpinsConfig;
        private readonly Slot277FreeSpinsTopPanelDataProvider _freeSpinsTopPanelDataProvider;
        private readonly Slot277BonusConfig _bonusConfig;

        public Slot277ConditionRegistrar(
            IResponseProvider<SpinResponse> spinResponseProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IBetManagerProvider betManagerProvider,
            Slot277BonusConfig bonusConfig,
            Slot277FreeSpinsConfig freeSpinsConfig,
            Slot277SuperFreeSpinsConfig superFreeSpinsConfig,
            Slot277FreeSpinsTopPanelDataProvider freeSpinsTopPanelDataProvider,
            ISlotStateProvider stateProvider)
        {
            _spinResponseProvider = spinResponseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _freeSpinsConfig = freeSpinsConfig;
            _superFreeSpinsConfig = superFreeSpinsConfig;
            _freeSpinsTopPanelDataProvider = freeSpinsTopPanelDataProvider;
            _stateProvider = stateProvider;
            _bonusConfig = bonusConfig;
            _betManagerProvider = betManagerProvider;
        }

        /// <summary>
        /// Each local condition instance may appear under more than one key; for example
        /// isSuperWildsFreeSpins is registered alone, feeds isSuperFreeSpins, and is part of
        /// IsDynamicFakeReels.
        /// </summary>
        public void RegisterConditions(IConditionProvider conditionProvider)
        {
			var basicFreeSpins = new IsFreeSpins<SpinResponse>();
			var basicReSpins = new IsReSpins<SpinResponse>();
			// Kept in a variable because IsExtraWinAfterJackpot reuses this same instance as its
			// second requirement.
			var isExtraWin = new ResponseFuncCondition<SpinResponse>(
				(c, p) => ExtraWinHelper.IsBigWinOrMegaWin(c.WinType));
			// Base variants each compare against a single config id, so if two pack ids in the
			// config are equal, both conditions hold for the same response.
			var isBaseWinFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => c.freeSpinModeId == _freeSpinsConfig.FreeSpinsWinsPackId);
			var isBaseSpinsFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => c.freeSpinModeId == _freeSpinsConfig.FreeSpinsSpinsPackId);
			var isBaseWildsFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => c.freeSpinModeId == _freeSpinsConfig.FreeSpinsWildsPackId);
			var isBaseBoxesFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => c.freeSpinModeId == _freeSpinsConfig.FreeSpinsBoxesPackId);
			// Super variants test membership in a config collection, so an empty collection makes
			// that variant false for every mode id.
			var isSuperWinFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => _superFreeSpinsConfig.FreeSpinsWinsPackIds.Contains(c.freeSpinModeId));
			var isSuperSpinsFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => _superFreeSpinsConfig.FreeSpinsSpinsPackIds.Contains(c.freeSpinModeId));
			var isSuperWildsFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => _superFreeSpinsConfig.FreeSpinsWildsPackIds.Contains(c.freeSpinModeId));
			var isSuperBoxesFreeSpins = new ResponseFuncCondition<SpinResponse>(
				(c, p) => _superFreeSpinsConfig.FreeSpinsBoxesPackIds.Contains(c.freeSpinModeId));
            // True when the mode id is in any of the four super collections; e.g. if id 7 appears
            // only in FreeSpinsWildsPackIds, this and isSuperWildsFreeSpins are true while the
            // other three super checks are false.
            var isSuperFreeSpins = isSuperWinFreeSpins
                .Or(isSuperSpinsFreeSpins)
                .Or(isSuperWildsFreeSpins)
                .Or(isSuperBoxesFreeSpins);

            conditionProvider.RegisterCondition("IsFreeSpins", basicFreeSpins);
            conditionProvider.RegisterCondition("IsBonus", new IsBonus<SpinResponse>());
			conditionProvider.RegisterCondition("IsExtraWin", isExtraWin);
            conditionProvider.RegisterCondition("IsScatter", new IsScatter<SpinResponse>());
            conditionProvider.RegisterCondition("JackpotUpdate", new ValueCondition<SpinResponse, int>(true));
            // True only while no previous spin response is held and the start-game response
            // reports HasBonus; once a previous response exists this is false whatever the
            // start-game response says.
            conditionProvider.RegisterCondition("IsBonusRecovery", 
				new FuncCondition(() => _spinResponseProvider.Previous == null 
					&& _startGameResponseProvider.Response.HasBonus));
            conditionProvider.RegisterCondition("OnStartCondition", 
				new FuncCondition(() => _spinResponseProvider.Current != null));
            // Evaluated against a ProgressiveState rather than a spin response; any
            // currentProgress above zero counts.
            conditionProvider.RegisterCondition("JackpotWin",
                new FuncCondition<ProgressiveState>(state => state.currentProgress > 0));
			conditionProvider.RegisterCondition("RandomSoundPlay", 
				new FuncCondition<SpinResponse>(IsRandomSoundNeedToPlay));
			// Built from the same basicFreeSpins instance registered as IsFreeSpins, together with
			// the re-spin check.
			conditionProvider.RegisterCondition("IsRegularSpins",
				new IsRegularSpin<SpinResponse>(basicFreeSpins, basicReSpins));
            conditionProvider.RegisterCondition("IsCurrentlyFreeSpins",
				new ResponseFuncCondition<SpinResponse>((c, p) => c.FreeSpins.Count > 0));
            conditionProvider.RegisterCondition("IsLastFreeSpinWins", 
				new FuncCondition(IsLastFreeSpinWins));
			conditionProvider.RegisterCondition("IsPreviousFreeSpins", 
				new FuncCondition(IsPreviousFreeSpins));
            // Reads Current without a null check, so it expects a current spin response to exist
            // when evaluated.
            conditionProvider.RegisterCondition("IsSuperFreeSpinsBonus", 
				new FuncCondition(() => _spinResponseProvider.Current.BonusRoom == _bonusConfig.SuperFreeSpinBonusId));
			conditionProvider.RegisterCondition("IsIndicatorCanPress",
				new FuncCondition(() => !_stateProvider.IsAutospins));
			conditionProvider.RegisterCondition("IsDenominationIndicatorActive",
				new FuncCondition(IsDenominationIndicatorActive));
            // Converted and bound to the spin response provider, unlike the bare IsWildsFreeSpins
            // and IsSuperWildsFreeSpins entries below; true for the base wilds mode or any super
            // wilds mode.
            conditionProvider.RegisterCondition("IsDynamicFakeReels",
                isBaseWildsFreeSpins
					.Or(isSuperWildsFreeSpins)
					.ToResponseCondition()
					.WrapWithProvider(_spinResponseProvider));
			conditionProvider.RegisterCondition("IsBoxesFreeSpinsResponseWrapped",
				isBaseBoxesFreeSpins
					.Or(isSuperBoxesFreeSpins)
					.ToResponseCondition()
					.WrapWithProvider(_spinResponseProvider));
            // Registered without the provider wrapping used for IsSuperFreeSpins below.
            conditionProvider.RegisterCondition("IsEndOfSuperFreeSpins",
				isSuperFreeSpins.And(new IsFreeSpinsEnd<SpinResponse>()));
            conditionProvider.RegisterCondition("IsSuperFreeSpins",
                isSuperFreeSpins
					.ToResponseCondition()
					.WrapWithProvider(_spinResponseProvider));
            // The null-conditional and FirstOrDefault make this false when the response has no
            // jackpot win feature or an empty one; a jackpot also needs a big or mega win to pass.
            conditionProvider.RegisterCondition("IsExtraWinAfterJackpot",
				new ResponseFuncCondition<SpinResponse>((c, _) => c.GetJackpotWinFeature()?.FirstOrDefault() != null).And(isExtraWin));
			// Strict comparison: equal counters give false, so only a rise over the previous
			// counter counts.
			conditionProvider.RegisterCondition("IsWildsAdded",
				new FuncCondition(() => _freeSpinsTopPanelDataProvider.GetFreeSpinsWildsCounter()
					> _freeSpinsTopPanelDataProvider.GetFreeSpinsWildsPreviousCounter()));
			conditionProvider.RegisterCondition("IsWinsFreeSpins", isBaseWinFreeSpins);
			conditionProvider.RegisterCondition("IsSpinsFreeSpins", isBaseSpinsFreeSpins);
			conditionProvider.RegisterCondition("IsWildsFreeSpins", isBaseWildsFreeSpins);
			conditionProvider.RegisterCondition("IsBoxesFreeSpins", isBaseBoxesFreeSpins);
			conditionProvider.RegisterCondition("IsSuperWinsFreeSpins", isSuperWinFreeSpins);
			conditionProvider.RegisterCondition("IsSuperSpinsFreeSpins", isSuperSpinsFreeSpins);
			conditionProvider.RegisterCondition("IsSuperWildsFreeSpins", isSuperWildsFreeSpins);
			conditionProvider.RegisterCondition("IsSuperBoxesFreeSpins", isSuperBoxesFreeSpins);
        }

		/// <summary>
		/// Example: with TotalFeatureValue 100, a win of 150 that is not a new-respins or
		/// free-spins win type and not a bonus gives true; a win of exactly 100 gives false.
		/// </summary>
		private bool IsRandomSoundNeedToPlay(SpinResponse response) 
		{
			return response.WinAmount > _betManagerProvider.BetManager.TotalFeatureValue 
				&& response.WinType != ExtraWinType.NewRespins 
				&& response.WinType != ExtraWinType.FreeSpins
				&& !response.IsBonus;
		}

		/// <summary>
		/// The null check makes the first spin, with no previous response, return false instead of
		/// dereferencing null.
		/// </summary>
		private bool IsPreviousFreeSpins() => 
			_spinResponseProvider.Previous != null && _spinResponseProvider.Previous.FreeSpins.Count > 0;

		private bool IsDenominationIndicatorActive()
		{
			// Last() throws if the start-game response carries no denomination entries.
			var denomsFeature = _startGameResponseProvider.Response.SpinResponse.GetDenominationFeature().ToList();

			// The last denomination entry, turned into a bet value by the bet manager, is the
			// threshold the current FeatureValue must reach or exceed.
			var minDenomination = _betManagerProvider.BetManager.GetBetValue(denomsFeature.Last());

			return _betManagerProvider.BetManager.FeatureValue >= minDenomination;
		}

		/// <summary>
		/// Through IsFreeSpins, a winning spin whose own FreeSpins list is empty still counts when
		/// the previous response had free spins, which covers the spin right after the list
		/// empties.
		/// </summary>
		private bool IsLastFreeSpinWins() =>
			_spinResponseProvider.Current.WinAmount > 0 && IsFreeSpins(_spinResponseProvider.Current);

		private bool IsFreeSpins(SpinResponse current) => current.FreeSpins.Count > 0 || IsPreviousFreeSpins();
	}
}

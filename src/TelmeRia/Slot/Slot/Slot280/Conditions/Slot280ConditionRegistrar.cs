/*
 * Registers named spin conditions for this slot with a condition provider so that other code can
 * look them up by string key. Each condition reads the current and previous spin responses. A
 * small set of base checks covers free spins start and end, respins start and end, bonus recovery
 * and the five-icons respin feature. These are combined into regular, free-spin and
 * respin-by-win-line predicates that are shared across many registrations. Mode-specific
 * conditions then pair a mode holder's selected mode with one of those predicates.
 */
using System;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.GoodFortune;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

namespace TelmeRia.Slot.Slot.Slot280.Conditions
{
	/// <summary>
	/// Holds the response provider and the three mode holders (base game, free spins, respins) that
	/// the mode conditions query when they are evaluated.
	/// </summary>
	internal class Slot280ConditionRegistrar : IConditionRegistrar
	{
		private readonly Slot280BaseGameModeHolder _baseGameModeHolder;
		private readonly IResponseProvider<SpinResponse> _responseProvider;
		private readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;
		private readonly Slot280ReSpinsModeHolder _reSpinsModeHolder;

		/// <summary>
		/// The count-feature value that marks a five-icons respin in Is5IconsRespin.
		/// </summary>
		private const int FiveIconsRespinsCount = 1;

		public Slot280ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider, Slot280BaseGameModeHolder baseGameModeHolder, Slot280FreeSpinsModeHolder freeSpinsModeHolder,
			Slot280ReSpinsModeHolder reSpinsModeHolder)
		{
			this._responseProvider = responseProvider;
			this._baseGameModeHolder = baseGameModeHolder;
			this._freeSpinsModeHolder = freeSpinsModeHolder;
			this._reSpinsModeHolder = reSpinsModeHolder;
		}

		/// <summary>
		/// All conditions are built fresh on each call, and the combined predicates below are
		/// reused as building blocks across several registrations.
		/// </summary>
		public void RegisterConditions(IConditionProvider provider)
		{
			var isFreeSpinsStart = new IsFreeSpinsStart<SpinResponse>();
			var isFreeSpinsStarted = new IsFreeSpins<SpinResponse>();
			var isFreeSpinsEnded = new IsFreeSpinsEnd<SpinResponse>();
			var isReSpinsStarted = new IsReSpins<SpinResponse>();
			var isReSpinsEnded = new IsReSpinsEnd<SpinResponse>();
			var isBonusRecovery = new IsBonus<SpinResponse>();
			// These three differ only in which response is tested: the first checks the current
			// response and the second checks the previous one. The third is true only on the
			// transition where the previous response had the feature and the current one does not.
			var is5IconsRespinFeatureActive = new ResponseFuncCondition<SpinResponse>((current, previous) => Is5IconsRespin(current));
			var is5IconsRespinLastSpin = new ResponseFuncCondition<SpinResponse>((current, previous) => Is5IconsRespin(previous));
			var is5IconsRespinFeatureEnded = new ResponseFuncCondition<SpinResponse>((current, previous) => !Is5IconsRespin(current) && Is5IconsRespin(previous));

			var freeSpinsSwitcherCondition = isFreeSpinsStarted.Or(isFreeSpinsEnded);
			// This is true on a respin start or end, but only when neither the current nor the
			// previous response is a five-icons respin. Five-icons respins are therefore kept out
			// of the respin modes.
			var freeSpinsByWinLineCondition = (isReSpinsStarted.Or(isReSpinsEnded)).And(is5IconsRespinFeatureActive.Or(is5IconsRespinLastSpin).GetInverted());
			// Free and regular spins are mutually exclusive through the switcher term, and both
			// exclude the respin-by-win-line case and bonus recovery.
			var freeSpinCondition = (freeSpinsSwitcherCondition.And(freeSpinsByWinLineCondition.GetInverted())).And(isBonusRecovery.GetInverted());
			var regularSpinCondition = (freeSpinsSwitcherCondition.GetInverted().And(freeSpinsByWinLineCondition.GetInverted())).And(isBonusRecovery.GetInverted());

			var gameStageSpinCondition = new ResponseFuncCondition<SpinResponse>((c, p) =>
			{
				// The win-index feature must point at the stage just below GameStage. For example,
				// GameStage 2 needs Index 1. A missing feature gives a null Index, which never
				// equals an int, so the result is false.
				return c.GameStage > 0 && SpinResponseFeatureExtensions.GetGameZoneWinIndexFeature(c)?.Index == (c.GameStage - 1);
			});

			// The lambda reads _responseProvider.Current each time it is evaluated, not once at
			// registration time.
			provider.RegisterCondition("IsFirstTimePerSessionOpened", new FuncCondition(() => _responseProvider.Current.IsTutorialActive)
				.And(regularSpinCondition.ToWrappedShortCondition(_responseProvider)));

			provider.RegisterCondition("IsFrameAvailable", new FuncCondition(() => _responseProvider.Current.GameStage > 0)
				.And(regularSpinCondition.ToWrappedShortCondition(_responseProvider)));

			provider.RegisterCondition("IsBaseGame", regularSpinCondition.ToResponseCondition());

			provider.RegisterCondition("IsSuperFreeSpinsStarted",
				isFreeSpinsStart.And(gameStageSpinCondition).ToWrappedShortCondition(_responseProvider));

			provider.RegisterCondition("IsSuperFreeSpinsActive",
				gameStageSpinCondition.ToWrappedShortCondition(_responseProvider));

			provider.RegisterCondition("IsSuperFreeSpinsEnded",
				isFreeSpinsEnded.And(gameStageSpinCondition).ToWrappedShortCondition(_responseProvider));

			// Each base-game mode is active only when the base holder reports that mode and the
			// spin is a regular spin.
			provider.RegisterCondition(Slot280GameMode.BaseGameMixedMode.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.BaseGameMixedMode, _baseGameModeHolder)).And(regularSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.BaseGameMode1.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.BaseGameMode1, _baseGameModeHolder)).And(regularSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.BaseGameMode2.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.BaseGameMode2, _baseGameModeHolder)).And(regularSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.BaseGameMode3.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.BaseGameMode3, _baseGameModeHolder)).And(regularSpinCondition).ToResponseCondition());

			provider.RegisterCondition(Slot280GameMode.BaseGameMode4.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.BaseGameMode4, _baseGameModeHolder)).And(regularSpinCondition).ToResponseCondition());
			
			// The free-spin modes follow the same pattern, using the free-spins holder and
			// freeSpinCondition.
			provider.RegisterCondition(Slot280GameMode.FreeSpinsMode1.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.FreeSpinsMode1, _freeSpinsModeHolder)).And(freeSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.FreeSpinsMode2.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.FreeSpinsMode2, _freeSpinsModeHolder)).And(freeSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.FreeSpinsMode3.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.FreeSpinsMode3, _freeSpinsModeHolder)).And(freeSpinCondition).ToResponseCondition());
			
			provider.RegisterCondition(Slot280GameMode.FreeSpinsMode4.ToString(),
				(new Slot280SlotModeCondition(Slot280GameMode.FreeSpinsMode4, _freeSpinsModeHolder)).And(freeSpinCondition).ToResponseCondition());

			provider.RegisterCondition(Slot280GameMode.ReSpinsMode1.ToString(),
				((new Slot280SlotModeCondition(Slot280GameMode.ReSpinsMode1, _reSpinsModeHolder))
					.And(freeSpinsByWinLineCondition)).And(isBonusRecovery.GetInverted()).ToResponseCondition());

			// ReSpinsMode2 and ReSpinsMode2GiantReel split on the free-spins switcher. The first
			// requires it to be false and the second requires it to be true, so at most one of
			// them applies to a given spin.
			provider.RegisterCondition(Slot280GameMode.ReSpinsMode2.ToString(),
				((new Slot280SlotModeCondition(Slot280GameMode.ReSpinsMode2, _reSpinsModeHolder))
					.And(freeSpinsByWinLineCondition).And(freeSpinsSwitcherCondition.GetInverted())).And(isBonusRecovery.GetInverted()).ToResponseCondition());

			provider.RegisterCondition(Slot280GameMode.ReSpinsMode2GiantReel.ToString(),
				(((new Slot280SlotModeCondition(Slot280GameMode.ReSpinsMode2GiantReel, _reSpinsModeHolder))
					.And(freeSpinsByWinLineCondition).And(freeSpinsSwitcherCondition)).And(isBonusRecovery.GetInverted()).ToResponseCondition()));

			// Unlike the other respin modes, this one is joined with bonus recovery by Or. Any
			// bonus response therefore satisfies it, whatever mode the holder reports.
			provider.RegisterCondition(Slot280GameMode.ReSpinsMode3.ToString(),
				((new Slot280SlotModeCondition(Slot280GameMode.ReSpinsMode3, _reSpinsModeHolder))
					.And(freeSpinsByWinLineCondition)).Or(isBonusRecovery).ToResponseCondition());

			provider.RegisterCondition(Slot280GameMode.ReSpinsMode4.ToString(),
				((new Slot280SlotModeCondition(Slot280GameMode.ReSpinsMode4, _reSpinsModeHolder))
					.And(freeSpinsByWinLineCondition)).And(isBonusRecovery.GetInverted()).ToResponseCondition());
			
			
			var isFreeSpinsReTriggerCondition = new ResponseFuncCondition<SpinResponse>((c, p) =>
			{
				// A retrigger requires a previous response that had at least one free spin and a
				// current count no lower than it. For example, 3 then 5 gives true, 3 then 3 gives
				// true, and 3 then 2 gives false.
				return p != null && p.FreeSpins.Count > 0 && c.FreeSpins.Count >= p?.FreeSpins.Count;
			});
			
			provider.RegisterCondition("IsFreeSpinsReTrigger", isFreeSpinsReTriggerCondition);

			// This uses only the current response: it is true once the response is no longer a
			// bonus and no respins remain.
			var isBonusRecoveryToEndReSpins = new ResponseFuncCondition<SpinResponse>((current, previous) => (!current.IsBonus && current.ReSpinCount == 0));
			
			provider.RegisterCondition("IsBonusRecoveryToEndReSpins", isBonusRecoveryToEndReSpins);

			provider.RegisterCondition("IsFreeSpins", freeSpinCondition.ToWrappedShortCondition(_responseProvider));
			
			provider.RegisterCondition("IsReSpinsEnd", isReSpinsEnded);
			
			provider.RegisterCondition("IsFreeSpinsActive", isFreeSpinsStarted.ToWrappedShortCondition(_responseProvider));

			// Both the free-spins end check and the respins end check must hold on the same
			// response.
			provider.RegisterCondition("IsFreeSpinsAndReSpinsEnd", isFreeSpinsEnded.And(isReSpinsEnded).ToResponseCondition());

			provider.RegisterCondition("Is5IconsRespinFeatureActive",
				is5IconsRespinFeatureActive.ToWrappedShortCondition(_responseProvider));
			
			provider.RegisterCondition("Is5IconsRespinFeatureEnd",
				is5IconsRespinFeatureEnded.ToWrappedShortCondition(_responseProvider));

			// The good-fortune condition is built from the active and ended five-icons checks, so
			// it depends on both the current and previous responses.
			var isGoodFortune =
				new Slot280GoodFortuneCondition<SpinResponse>(is5IconsRespinFeatureActive, is5IconsRespinFeatureEnded);

			provider.RegisterCondition("IsGoodFortune", isGoodFortune);
			
			provider.RegisterCondition("IsRegularSpins", regularSpinCondition.ToWrappedShortCondition(_responseProvider));
			
			// The win must strictly exceed bet times lines. For example, a bet of 2 on 20 lines
			// gives 40, so a win of 50 passes and a win of 40 does not. The previous response is
			// taken from _responseProvider.Previous.
			var randomSoundPlayCondition = regularSpinCondition.AndFunc((c, p) => c.WinAmount > c.Bet.Value * c.LinesCount)
				.Reduce(c => c, c => _responseProvider.Previous);

			provider.RegisterCondition("RandomSoundPlay", randomSoundPlayCondition);
		}

		/// <summary>
		/// The existence check runs before GetCountFeature, and a null response returns false, so
		/// callers can pass a missing previous response.
		/// </summary>
		private bool Is5IconsRespin(SpinResponse response)
		{
			return response != null && response.IsFeatureExists("COUNT_FEATURE") &&
			       response.GetCountFeature().count == FiveIconsRespinsCount;
		}
	}
}

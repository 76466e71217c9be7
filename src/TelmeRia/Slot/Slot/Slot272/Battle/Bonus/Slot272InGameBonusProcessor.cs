/*
 * Plays the battle bonus round by round against the server. Each pass of ProcessNextAsync sends a
 * Continue request, turns the response into a battle snapshot and hands it to the battle
 * controller. The loop stops when the server marks a response as last. The kill count from that
 * final snapshot and the response's win then build the result. Cancellation flags are checked
 * before and after each request, and either one returns the empty result early. EndAsync does
 * nothing, so the controller's end step has no effect here.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272InGameBonusProcessor : InGameBonusProcessor<Slot272BonusResponse, object, Slot272BonusResult>
  {
    private readonly ISlot272BattleController _battleController;
    private readonly ISlot272StickyController _stickyController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;

    public Slot272InGameBonusProcessor(ISlotRequestFacade requestFacade, IGameService gameService, IEventAggregator eventAggregator,
      MinigameStartParams startParams, System.Threading.CancellationToken cts, ISlot272BattleController battleController,
      ISlot272StickyController stickyController, IResponseProvider<SpinResponse> responseProvider)
      : base(requestFacade, gameService, eventAggregator, startParams, cts)
    {
      _battleController = battleController;
      _stickyController = stickyController;
      _responseProvider = responseProvider;
    }

    public override async Task<Slot272BonusResult> ProcessNextAsync(object item)
    {
      bool isFirstBattle = true;
      Slot272BonusResult result = Slot272BonusResult.Empty;
      // When there is no previous spin response, the first round skips shrinking the sticky icon.
      // Otherwise only the first round shrinks the icon of its monster.
      bool isRestore = _responseProvider.Previous == null;
      Slot272BonusResponse response;
      Slot272BonusBattleInfo battleInfo;

      do
      {
        // result is still Empty here, so cancellation before or after a request yields zero win
        // and zero kills.
        if (CancelSource.IsCancellationRequested)
        {
          return result;
        }

        response = await DoRequestAsync(0, BonusAction.Continue, ApiRequest.Cheat.Nothing);

        if (ResponseTokenSource.IsCancellationRequested)
        {
          return result;
        }

        battleInfo = GetBattleInfo(response);

        if (isFirstBattle && !isRestore)
        {
          await _stickyController.ToSmallAsync(battleInfo.MonsterIconId, CancelToken);
          isFirstBattle = false;
        }

        await _battleController.ProcessBattleAsync(battleInfo, CancelToken);
      }
      while (!response.IsLast());

      // battleInfo holds the last round's data and is always assigned, since the do loop runs at
      // least once.
      result = GetBonusResult(response, battleInfo.KilledMonstersCount);
      return result;
    }

    private Slot272BonusResult GetBonusResult(Slot272BonusResponse response, int killedMonstersCount)
    {
      // The win type string is parsed with ExtraWinType.None passed as the fallback argument.
      return new Slot272BonusResult(
        response.winType.ParseValuedEnum(ExtraWinType.None),
        response.CurrentWin,
        killedMonstersCount);
    }

    private Slot272BonusBattleInfo GetBattleInfo(Slot272BonusResponse response)
    {
      return new Slot272BonusBattleInfo
      {
        CurrentWin = response.CurrentWin,
        KilledMonstersCount = response.DeadMonsters,
        MonsterIconId = response.CurrentMonsterId,
        NextHunterId = response.NextHunterId,
        IsHunterWin = response.BattleResult.HunterWon,
        IsHunterRevived = response.BattleResult.HuntersRevived,
        IsBonusEnd = response.IsLast(),
        HunterWinReel = response.BattleResult.HunterReel,
        MonsterWinReel = response.BattleResult.MonsterReel
      };
    }

    public override Task EndAsync()
    {
      return Task.CompletedTask;
    }
  }
}

/*
 * Starts the battle bonus from the slot flow and applies its outcome. StartBonusAsync marks the
 * footer busy, builds the start parameters and runs ProcessInGameBonusAsync. That method asks the
 * bonus controller for the result, writes it into the current spin response, then fetches the
 * start game response to copy the free spins count. When there are free spins, it also shows the
 * chosen hunter, undims the scene and releases the sticky icons. Every spin response is treated as
 * an in-game bonus.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.StartBonus;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272StartBonusComponent : InGameStartBonusComponent<Slot272BonusResult>
  {
    private readonly ISpinStopFooter _footer;
    private readonly IStageHolder _stageHolder;
    private readonly ISlot272BattleConfig _battleConfig;
    private readonly IEventAggregator _eventAggregator;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ISlot272BattleController _battleController;
    private readonly ISlot272StickyController _stickyController;

    public Slot272StartBonusComponent(InGameBonusControllerBase<Slot272BonusResult> controller, 
      ISpinStopFooter footer, IStageHolder stageHolder, ISlot272BattleConfig battleConfig, IEventAggregator eventAggregator, 
      IResponseProvider<SpinResponse> responseProvider, ISlot272BattleController battleController, ISlot272StickyController stickyController)
      : base(controller, false)
    {
      _footer = footer;
      _stageHolder = stageHolder;
      _battleConfig = battleConfig;
      _eventAggregator = eventAggregator;
      _responseProvider = responseProvider;
      _battleController = battleController;
      _stickyController = stickyController;
    }

    protected override async Task StartBonusAsync(bool isRestored, int bonusId = -1)
    {
      _footer.ToBusySpin();

      var startParams = GetStartParams(isRestored, bonusId);

      try
      {
        // Cancellation is swallowed so the finished event and slot resume still run. Any other
        // exception skips them.
        await ProcessInGameBonusAsync(startParams);
      }
      catch (System.OperationCanceledException)
      {
      }

      _eventAggregator.SendMessage(new SlotEvents.BonusFinished { BonusId = startParams.StartRound });
      ResumeSlot();
    }

    protected override bool IsInGameBonus(SpinResponse response)
    {
      return true;
    }

    protected override async Task ProcessInGameBonusAsync(Slots.Common.Machines.MinigameStartParams startParams)
    {
      Slot272BonusResult result = await BonusController.ProcessBonusAsync(startParams);

      // The win amount goes into FreeSpinsAmount and the kill count into BonusNumber of the
      // current spin response.
      _responseProvider.Current.WinType = result.WinType;
      _responseProvider.Current.FreeSpinsAmount = result.WinAmount;
      _responseProvider.Current.BonusNumber = result.KilledMonstersCount;

      StartGameResponse response = await GetStartGameResponse();
      // With no start game response, the free spins count is left unchanged and the scene dimmed
      // by the controller is not undimmed.
      if (response == null) return;

      int freeSpinsCount = response.SpinResponse.FreeSpins.Count;
      _responseProvider.Current.FreeSpins.Count = freeSpinsCount;
      // With zero free spins, no hunter is shown, the scene is not undimmed and the sticky icons
      // stay.
      if (freeSpinsCount > 0)
      {
        // The hunter to show is the spin response's progress value under the configured hunter
        // index progressive id.
        int hunterIndex = response.SpinResponse.GetProgressValue(_battleConfig.HunterIndexProgressiveId);
        await _battleController.ShowHunterAsync(hunterIndex, _stageHolder.CurrentStage.StageCancellationToken);
        await _battleController.UndimAsync(_stageHolder.CurrentStage.StageCancellationToken);
        _stickyController.UnStickIcons();
      }
    }
  }
}

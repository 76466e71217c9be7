/*
 * Builds the battle bonus processor on demand. It holds the shared services injected once. On each
 * Create call it constructs a new processor from them, the given start parameters and the
 * cancellation token of whichever stage is current at that moment. The controller calls Create
 * once per bonus.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272InGameProcessorFactory : SlotComponent, IInGameProcessorFactory<object, Slot272BonusResult>
  {
    private readonly ISlotRequestFacade _slotRequestFacade;
    private readonly IGameService _gameService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IStageHolder _stageHolder;
    private readonly ISlot272BattleController _battleController;
    private readonly ISlot272StickyController _stickyController;
    private readonly IResponseProvider<SpinResponse> _responseProvider;

    public Slot272InGameProcessorFactory(ISlotRequestFacade requestFacade, IGameService gameService,
      IEventAggregator eventAggregator, IStageHolder stageHolder, ISlot272BattleController battleController, 
      ISlot272StickyController stickyController, IResponseProvider<SpinResponse> responseProvider)
    {
      _slotRequestFacade = requestFacade;
      _gameService = gameService;
      _eventAggregator = eventAggregator;
      _stageHolder = stageHolder;
      _battleController = battleController;
      _stickyController = stickyController;
      _responseProvider = responseProvider;
    }

    public IInGameBonusProcessor<object, Slot272BonusResult> Create(MinigameStartParams startParams)
    {
      // The stage token is read here, at creation time, so the processor gets the token of the
      // stage that is current when Create runs, not of a later stage.
      return new Slot272InGameBonusProcessor(_slotRequestFacade, _gameService, _eventAggregator,
        startParams, _stageHolder.CurrentStage.StageCancellationToken, _battleController, 
        _stickyController, _responseProvider);
    }
  }
}

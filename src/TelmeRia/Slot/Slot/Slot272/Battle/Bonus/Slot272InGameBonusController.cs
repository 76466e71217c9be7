/*
 * Runs one battle bonus from start to finish. It takes a new processor from the factory, turns the
 * animation engine off and dims the battle scene under the current stage's cancellation token. It
 * then calls the processor's start, one ProcessNextAsync and end, in that order. Every round plays
 * inside that one ProcessNextAsync call, so its return value is the final result.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components.InGameBonus;
using TelmeRia.Slot.Slot.Slot272.AnimEngine;
using TelmeRia.Slot.Slot.Slot272.Battle.Controller;
using Slots.Common.StagesBase;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Bonus
{
  internal class Slot272InGameBonusController : InGameBonusControllerBase<Slot272BonusResult>
  {
    private readonly IStageHolder _stageHolder;
    private readonly IInGameProcessorFactory<object, Slot272BonusResult> _factory;
    private readonly ISlot272BattleController _battleController;
    private readonly ISlot272AnimEngineController _animEngineController;

    public Slot272InGameBonusController(IStageHolder stageHolder, IInGameProcessorFactory<object, Slot272BonusResult> factory,
      ISlot272BattleController battleController, ISlot272AnimEngineController animEngineController)
    {
      _stageHolder = stageHolder;
      _factory = factory;
      _battleController = battleController;
      _animEngineController = animEngineController;
    }

    public override async Task<Slot272BonusResult> ProcessBonusAsync(MinigameStartParams startParams)
    {
      var processor = _factory.Create(startParams);

      _animEngineController.SetAnimEngineActive(false);
      await _battleController.DimAsync(_stageHolder.CurrentStage.StageCancellationToken);
      
      await processor.StartAsync();
      // The processor ignores its item argument, so null is passed.
      Slot272BonusResult result = await processor.ProcessNextAsync(null);
      await processor.EndAsync();
      return result;
    }
  }
}

/*
 * Wires the Slot272 battle feature into the game state machine. When the init-game state is
 * entered, it hides the footer's "indicator" node, starts the engine interactor with the current
 * stage's cancellation token, and sets up the free-spins and battle counters. After each
 * make-request state exits, it refreshes the free-spins counter. The init handler detaches itself
 * on its first run, so setup happens only once, and Subscribe must run before the init state is
 * entered for setup to happen at all.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.Battle.Indicator;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.Battle;

internal class Slot272BattleComponent : SlotComponent
{
    private readonly Slot272FreeSpinsIndicatorController _freeSpinsIndicatorController;
    private readonly IGameStateMachine<SpinResponse> _stateMachine;
    private readonly IStageHolder _stageHolder;
    private readonly Slot272EngineInteractor _engineInteractor;
    private readonly ISpinStopFooter _spinStopFooter;

    public Slot272BattleComponent(
        Slot272FreeSpinsIndicatorController freeSpinsIndicatorController,
        IGameStateMachine<SpinResponse> stateMachine,
        Slot272EngineInteractor engineInteractor,
        ISpinStopFooter spinStopFooter,
        IStageHolder stageHolder)
    {
        _freeSpinsIndicatorController = freeSpinsIndicatorController;
        _stateMachine = stateMachine;
        _engineInteractor = engineInteractor;
        _spinStopFooter = spinStopFooter;
        _stageHolder = stageHolder;
    }

    public override void Subscribe()
    {
        base.Subscribe();

        _stateMachine.GetInitGame().Entered += OnInitialize;
        _stateMachine.GetMakeRequest().Exited += OnMakeRequest;
    }

    /// <summary>
    /// The init-game handler is not detached here because OnInitialize removes itself when it first
    /// runs.
    /// </summary>
    public override void Unsubscribe()
    {
        _stateMachine.GetMakeRequest().Exited -= OnMakeRequest;

        base.Unsubscribe();
    }

    private void OnInitialize()
    {
        _stateMachine.GetInitGame().Entered -= OnInitialize;
        
        _spinStopFooter.SlotFooter.RootComponent.FindById<AbstractNode>("indicator").Hidden = true;
    
        _engineInteractor.Initialize(_stageHolder.CurrentStage.StageCancellationToken);
        _freeSpinsIndicatorController.InitFsCounter();
        _freeSpinsIndicatorController.InitBattleCounter();   
    }

    private void OnMakeRequest()
    {
        _freeSpinsIndicatorController.UpdateFsCounter();
    }
}

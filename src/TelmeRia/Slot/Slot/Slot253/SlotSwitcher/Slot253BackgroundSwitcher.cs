/*
 * Keeps the main background and the reel background in step with the game mode. It listens to the
 * state machine's InitGame and MakeRequest entering events and picks the respin, free-spin or
 * regular look from the incoming response. When free spins end it forces the regular look.
 * Initialize must find both nodes before any of these events fires.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher;

internal class Slot253BackgroundSwitcher : SlotComponent, IBackgroundSwitcher
{
    private const string ReelBgId = "reel_bg_0";
    
    private readonly ISlotSceneProvider _slotSceneProvider;
    private readonly IGameStateMachine<SpinResponse> _stm;

    /// <summary>
    /// Node id of the main background. The three background strings below are event names posted to
    /// that node, with defaults bg_0, bg_1 and bg_2.
    /// </summary>
    private readonly string _backgroundId;
    
    private readonly string _respinBackground;
    private readonly string _freeSpinBackground;
    private readonly string _regularBackground;

    private ControlNode _reelBackground;
    private ControlNode _background;
    public Slot253BackgroundSwitcher(ISlotSceneProvider slotSceneProvider, IGameStateMachine<SpinResponse> stm,
		string backgroundId = "bg",
		string regularBackground = "bg_0",
		string freeSpinBackground = "bg_1",
		string respinBackground = "bg_2")
	{
        _stm = stm;
        _slotSceneProvider = slotSceneProvider;
        _backgroundId = backgroundId;
		_respinBackground = respinBackground;
		_freeSpinBackground = freeSpinBackground;
		_regularBackground = regularBackground;
	}
	
	public override void Initialize()
	{
        _background = _slotSceneProvider.SlotScene.FindById<ControlNode>(_backgroundId);
        _reelBackground = _slotSceneProvider.SlotScene.FindById<ControlNode>(ReelBgId);
    }
	
	public override void Subscribe()
	{
		base.Subscribe();
		_stm.InitGame.ParamedEntering += ChangeBackground;
        _stm.MakeRequest.ParamedEntering += ChangeBackground;
		_stm.EndOfFreeSpins.Entered += ShowRegularBackground;
	}

	public override void Unsubscribe()
	{
		// Skips detaching when no state machine was supplied.
		if (_stm != null)
		{
			_stm.InitGame.ParamedEntering -= ChangeBackground;
            _stm.MakeRequest.ParamedEntering -= ChangeBackground;
			_stm.EndOfFreeSpins.Entered -= ShowRegularBackground;
		}

		base.Unsubscribe();
	}

	private void ChangeBackground(SpinResponse current, SpinResponse previous)
	{
		// Respins are checked first, so a response with both a respin count and free spins above
		// zero gets the respin background.
		if (current.ReSpinCount > 0)
		{
			ShowRespinBackground();
		}
		else if (current.FreeSpins.Count > 0)
		{
            ShowFreeSpinBackground();
		}
		else
		{
            ShowRegularBackground();
		}
	}

	public void ShowRegularBackground()
	{
		_background.PostStateMachineEvent(_regularBackground);
        _reelBackground.PostStateMachineEvent("default");
    }

    public void ShowFreeSpinBackground()
	{
        _background.PostStateMachineEvent(_freeSpinBackground);
        _reelBackground.PostStateMachineEvent("fs");
    }

	public void ShowRespinBackground()
	{
		// Only the main background changes here; the reel background keeps whatever state it last
		// had.
		_background.PostStateMachineEvent(_respinBackground);
	}
}

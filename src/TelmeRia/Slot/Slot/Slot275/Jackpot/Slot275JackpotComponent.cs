/*
 * Drives the jackpot panel and the jackpot sounds from game-state, reel and bet events. Subscribe
 * hooks the Stop and InitGame state entries, and Initialize hooks the per-reel stop event. Each
 * reel stop checks the current spin response for trigger and jackpot icons to choose a sound.
 * Entering Stop or receiving BetChanged refreshes the panel. On the first InitGame entry, the
 * free-spins value panel is enabled only when the response still has free spins, and the animated
 * background is restored in that case.
 */
namespace TelmeRia.Slot.Slot.Slot275.Jackpot;

using Components;
using Core;
using Core.BaseGame.GenericStateMachine;
using Core.ReelNetAPI;
using Slot275.Config;
using Monosyne.Ext;
using Monosyne.Fsm;
using Shared.Slot.SlotCommon.GameStateMachine;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;
using Events.BetEvents;
using FreeSpins;

public class Slot275JackpotComponent :
    ListenerSlotComponent, IListener<BetChanged>
{
    /// <summary>
    /// Reel indices compared with the index passed to OnReelStoped: reel 3 plays the anticipation
    /// sound for a trigger, reel 0 plays the icon sound for a trigger, and reel 4 plays it for any
    /// jackpot icon.
    /// </summary>
    private const int JackpotTriggerReelId = 0;
    private const int JackpotTypeReelId = 4;
    private const int JackpotAnticipationReelId = 3;
    
    private readonly IReelEngine _engine;
    private readonly Slot275IconsConfig _config;
    private readonly IGameStateMachine<SpinResponse> _stm;
    private readonly IResponseProvider<SpinResponse> _response;
    private readonly ISlot275JackpotSoundsController _sound;
    private readonly ISlot275JackpotPanelController _panel;
    private readonly ISlot275FreeSpinsPanelController _valuePanel;
    private readonly IAnimatedBackgroundController _controller;
    
    public Slot275JackpotComponent(
        ISlot275JackpotPanelController panel,
        IGameStateMachine<SpinResponse> stm,
        ISlot275JackpotSoundsController sound, 
        IResponseProvider<SpinResponse> response,
        IReelEngine engine,
        ISlot275FreeSpinsPanelController valuePanel,
        IAnimatedBackgroundController controller,
        Slot275IconsConfig config)
    {
        _stm = stm;
        _sound = sound;
        _panel = panel;
        _engine = engine;
        _config = config;
        _response = response;
        _valuePanel = valuePanel;
        _controller = controller;
    }

    public override void Subscribe()
    {
        base.Subscribe();
        _stm.GetStop().Entered += OnStop;
        _stm.GetInitGame().Entered += OnInitGame;
    }

    public override void Unsubscribe()
    {
        // The reel handler is attached in Initialize rather than Subscribe but is detached here.
        // The InitGame handler detaches itself in OnInitGame.
        _engine.ReelStoped -= OnReelStoped;
        _stm.GetStop().Entered -= OnStop;
        base.Unsubscribe();
    }

    public override void Initialize()
    {
        base.Initialize();
        
        _panel.Update();
        _engine.ReelStoped += OnReelStoped;
    }

    private void OnInitGame()
    {
        // Detaching on the first entry runs the panel and background setup only once per
        // subscription.
        _stm.GetInitGame().Entered -= OnInitGame;
        var enabled = _response.Current.TotalFreeSpins > 0;
        
        _valuePanel.SetEnabled(enabled);
        if (enabled)
        {
            _controller.Restore();
        }
    }

    private void OnReelStoped(int reel)
    {
        var isJackpot = !_response.Current.FindIcons(_config.JackpotTriggerId).IsNullOrEmpty();
        
        if (reel == JackpotAnticipationReelId && isJackpot)
        {
            _sound.PlayAnticipationSound();
        }
        
        // && binds tighter than ||, so this reads as (reel 0 with a trigger icon) or (reel 4 with
        // any jackpot icon).
        if (reel == JackpotTriggerReelId && isJackpot || 
            reel == JackpotTypeReelId && !_response.Current.FindIcons(_config.JackpotIcons).IsNullOrEmpty())
        {
            _sound.PlayJackpotIconSound();
        }
    }

    private void OnStop()
    {
        _panel.Update();
    }

    public void Handle(BetChanged message)
    {
        _panel.Update();
    }
}

/*
 * Coordinates the progressive chests, one per configured progressive id, and tracks which one is
 * current. Initialize builds each chest with the matching entry of the denomination feature as its
 * bet id, and it takes an active chest as current. A bet change picks the chest for the new bet,
 * and the upgrade button moves to the next chest and sets its bet. Start-game, bonus-completed and
 * spin results reset or advance chest progress. It also keeps the max-prize text and the upgrade
 * button's state current: hidden on the last chest and disabled during free spins.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared.Managers;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Events.SoundEvents;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot163.Base;
using TelmeRia.Slot.SlotCommon.Slot163;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Slot.SlotCommon.Slot163.Slot163Events;

namespace TelmeRia.Slot.Slot.Slot163.ProgressiveChest;

internal class Slot163ProgressiveChestComponent : ListenerSlotComponent,
    IListener<BetChanged>,
    IListener<ProgressiveBonusCompleted>,
    IListener<StartGameReceived>,
    IListener<BookPageChanged>,
    IListener<KeyLandingEnded>,
    IListener<StartFreeSpinsClose>,
    IRunnerComponent
{
    private readonly int[] _progressiveChestIds;

    private readonly Slot163RequestHelperComponent _requestHelper;

    private readonly IDenominationHelper _denominationHelper;

    private GameComponent _upgradeButton;

    private GameComponent _upgradeAnimation;

    private GameComponent _chestUpdate;

    private GameComponent _maxPrizeText;

    private int _currentChest;

    /// <summary>
    /// Indexes _chests, which is filled in the same order as _progressiveChestIds.
    /// </summary>
    private Slot163Chest CurrentChest => _chests[_currentChest];

    private bool IsLastChest => _currentChest == _chests.Count - 1;

    private readonly List<Slot163Chest> _chests = new();

    private GameFeatureManager _betManager;

    private ActionActivator _actionActivator;

    public Slot163ProgressiveChestComponent(int[] progressiveChestIds, Slot163RequestHelperComponent requestHelper,
        IDenominationHelper denominationHelper)
    {
        _progressiveChestIds = progressiveChestIds;
        _requestHelper = requestHelper;
        _denominationHelper = denominationHelper;
    }

    public override void Initialize()
    {
        base.Initialize();
        _betManager = MachineEnvironment.BetManager;
        _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
        _upgradeButton = MachineEnvironment.SlotScene.FindById("btn_upgrade");
        _upgradeButton.SubscribeOnClicked(OnUpgradeButtonClicked);
        _upgradeAnimation = MachineEnvironment.SlotScene.FindById("chest_upgrade");
        _chestUpdate = MachineEnvironment.SlotScene.FindById("key_update");
        _maxPrizeText = MachineEnvironment.SlotScene.FindById("gem_chest_txt");

        var chestComponent = MachineEnvironment.SlotScene.FindById("progressive_chest");
        var spinResponse = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
        var progressiveStates = spinResponse.ProgressiveStates.Cast<ProgressiveState>().ToList();
        var denominations = spinResponse.GetDenominationFeature();
        // Index i must line up across _progressiveChestIds and the denomination feature, because
        // denominations[i] becomes the chest's bet id.
        for (var i = 0; i < _progressiveChestIds.Length; i++)
        {
            var progressiveChestId = _progressiveChestIds[i];
            var chestState = progressiveStates.FirstOrDefault(x => x.id == progressiveChestId);
            var chest = CreateChest(chestComponent, MachineEnvironment.SoundsScene, chestState, progressiveChestId, denominations[i]);
            chest.InitChest(spinResponse);
            // If no chest is active, _currentChest stays 0.
            if (chest.IsActive)
            {
                _currentChest = i;
                // The bet is forced to the chest's bet only outside free spins.
                if (spinResponse.FreeSpins.Count == 0)
                {
                    SetBet(chest.BetId);
                }
            }

            _chests.Add(chest);
        }
        
        SetMaxChestPrize(_requestHelper.GetMaxChestPrize(spinResponse, _currentChest));

        UpdateUpgradeButtonState(spinResponse.FreeSpins.Count > 0);
    }

    public override void Subscribe()
    {
        base.Subscribe();
        GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
    }

    public override void Unsubscribe()
    {
        if (GameStateMachine != null)
        {
            GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
        }

        base.Unsubscribe();
    }

    private Slot163Chest CreateChest(GameComponent chestHolder, GameComponent soundScene, ProgressiveState state, int progressiveId, int betId)
    {
        return new Slot163Chest(chestHolder, soundScene, state, _betManager, _denominationHelper, progressiveId, betId);
    }

    private void SetMaxChestPrize(int prize)
    {
        _maxPrizeText.GetFormattedTextLine().Text = prize.ToCommaSeparatedString();
    }

    private void OnFreeSpinsEnded(Event obj)
    {
        UpdateUpgradeButtonState();
    }

    public void Handle(BetChanged message)
    {
        var newBetIndex = 0;
        var betCounts = message.Count;
        // Picks the highest chest whose bet the new count reaches, and falls back to chest 0 below
        // the lowest bet. Example: chest bets [1,5,20] with count 7 select index 1.
        for (var i = _chests.Count - 1; i >= 0; i--)
        {
            if (betCounts >= _chests[i].Bet)
            {
                newBetIndex = i;
                break;
            }
        }

        // Returning here stops a bet change within the same chest's range from replaying the
        // upgrade animation.
        if (newBetIndex == _currentChest)
        {
            return;
        }

        _currentChest = newBetIndex;
        // All chests are deactivated first, so only the new one stays visible and replays its
        // activate animation.
        _chests.ForEach(x => x.IsActive = false);
        _chests[newBetIndex].IsActive = true;
        _actionActivator.Action = _upgradeAnimation.GetAnimation("show");
        _actionActivator.Start();
        // Uses the last response's free-spin count, so the button stays disabled while free spins
        // are running.
        UpdateUpgradeButtonState(LastResponse.FreeSpins.Count > 0);

        var newMaxPrize = _requestHelper.GetMaxChestPrize(newBetIndex);
        SetMaxChestPrize(newMaxPrize);
    }

    public void Handle(ProgressiveBonusCompleted message)
    {
        var response = SpinResponseProvider.ToInternalSpinResponse(message.StartGame.lastSpinResult);
        // Resetting before updating drops each active chest to step 0 and then moves it, silently,
        // to the step the new state reaches; inactive chests ignore both calls.
        _chests.ForEach(x => x.ResetChest());
        _chests.ForEach(x => x.UpdateProgress(response, false));
        SetMaxChestPrize(_requestHelper.GetMaxChestPrize(response, _currentChest));
    }

    public void Handle(StartGameReceived message)
    {
        var response = message.StartGame.SpinResponse;
        _chests.ForEach(x => x.ResetChest());
        _chests.ForEach(x => x.UpdateProgress(response, false));
        SetMaxChestPrize(_requestHelper.GetMaxChestPrize(response, _currentChest));
    }

    public void Handle(BookPageChanged message)
    {
        var maxBonusPrizes = message.Page.maxBonusPrizes;
        // Guards against a page that lists fewer prizes than there are chests.
        if (_currentChest < maxBonusPrizes.Count)
        {
            SetMaxChestPrize(maxBonusPrizes[_currentChest]);
        }
    }

    public void Handle(KeyLandingEnded message)
    {
        // Posting hide before show restarts the key indicator even when it is already showing.
        _chestUpdate.PostStateMachineEvent("hide");
        _chestUpdate.PostStateMachineEvent("show");
        CurrentChest.ShowUpdate();
    }

    public void Handle(StartFreeSpinsClose message)
    {
        UpdateUpgradeButtonState(true);
    }

    private void UpdateUpgradeButtonState(bool isFreeSpins = false)
    {
        // The chest is dimmed during free spins and shown normally otherwise.
        CurrentChest.EnableChest(!isFreeSpins);
        _upgradeButton.PostStateMachineEvent(IsLastChest ? "hide" : isFreeSpins ? "dis" : "up");
    }

    private void OnUpgradeButtonClicked()
    {
        _currentChest++;
        // Clamped so that a click on the last chest keeps it current.
        if (_currentChest >= _chests.Count)
        {
            _currentChest = _chests.Count - 1;
        }

        _chests.ForEach(x => x.IsActive = false);
        CurrentChest.IsActive = true;
        CurrentChest.ShowUpgrade();
        _actionActivator.Action = _upgradeAnimation.GetAnimation("show");
        _actionActivator.Start();
        // SetBet broadcasts BetChanged, which this component also handles; if the new bet maps
        // back to this chest, that handler returns at its equality check.
        SetBet(CurrentChest.BetId);
        UpdateUpgradeButtonState();

        var newMaxPrize = _requestHelper.GetMaxChestPrize(_currentChest);
        SetMaxChestPrize(newMaxPrize);
    }

    private void SetBet(int betId)
    {
        // The feature id is set before the event is sent, so the event carries the new bet values.
        _betManager.SetFeatureId(betId);
        MachineEnvironment.EventAggregator.SendMessage(new BetChanged(_betManager.FeatureValue, _betManager.TotalFeatureValue, false));
    }

    public void Run(Awaiter<bool> awaiter)
    {
        // Each spin advances every active chest with sound; inactive chests return at once.
        _chests.ForEach(x => x.UpdateProgress(CurrentResponse, true));
    }
}

/*
 * Drives one progressive chest's animations and sounds from the server's progressive state. The
 * constructor builds an ordered list of steps, a base step plus one per CHANGE_MODE checkpoint,
 * each with its animations, sounds and progress threshold. InitChest and UpdateProgress map the
 * state's current progress to the highest step it reaches and play that step's activate animation.
 * A START_BONUS_GAME checkpoint with a positive coordinate triggers the win animation. All of the
 * chest's animations share the single _actionActivator.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Slot.Common.Denomination;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot163.ProgressiveChest;

internal class Slot163Chest
{
    private const string StepPattern = "step_{0}";
    private const string CheckpointType = "CHANGE_MODE";
    private const string StartBonusCheckpointName = "START_BONUS_GAME";

    private readonly int _progressiveId;

    private readonly IDenominationHelper _denominationHelper;

    private readonly AbstractIntervalAction _activateAction;

    private readonly ActionActivator _actionActivator;

    private readonly GameComponent _chestScene;

    /// <summary>
    /// GetStep relies on ascending Progress order here, which follows the order of the checkpoints
    /// in the state.
    /// </summary>
    private readonly List<ChestStep> _steps = new();

    private bool _isActive;

    /// <summary>
    /// This is an index into _steps, not the step_N scene number; the two differ when other
    /// checkpoint types sit between CHANGE_MODE ones.
    /// </summary>
    private int _currentStep;

    public int BetId { get; }

    public double Bet { get; }

    public bool IsActive
    {
        get => _isActive;
        // Setting true replays the chest's activate animation even if the chest was already
        // active; setting false only hides the scene.
        set
        {
            _isActive = value;
            _chestScene.Hidden = !value;
            if (value)
            {
                ActivateChest();
            }
        }
    }

    public Slot163Chest(GameComponent chestHolder, GameComponent soundScene, ProgressiveState state, Shared.Managers.GameFeatureManager betManager,
        IDenominationHelper denominationHelper, int progressiveId, int betId)
    {
        _progressiveId = progressiveId;
        BetId = betId;
        Bet = betManager.GetBetValue(betId);
        _denominationHelper = denominationHelper;
        _activateAction = chestHolder.GetAnimation($"progressive_chest_{progressiveId}");
        _chestScene = chestHolder.FindById($"chest_{progressiveId}");
        // Step 0 is the base step with threshold 0, so GetStep finds a step for any non-negative
        // progress.
        _steps.Add(GetChestStep(_chestScene, soundScene, 0, 0));
        for (var i = 0; i < state.checkpoints.Count; i++)
        {
            var checkpoint = state.checkpoints[i];
            if (checkpoint.winType == CheckpointType)
            {
                // The scene number is the checkpoint's position in the full list plus one.
                // Example: checkpoints [CHANGE_MODE at 10, START_BONUS_GAME at 30, CHANGE_MODE at
                // 20] give steps step_0 (0), step_1 (10) and step_3 (20).
                _steps.Add(GetChestStep(_chestScene, soundScene, i + 1, checkpoint.coordinate));
            }
        }

        _actionActivator = new ActionActivator(chestHolder.Game.FramePulse);
    }

    private ChestStep GetChestStep(GameComponent scene, GameComponent soundScene, int step, int progress)
    {
        var stepScene = scene.FindById(string.Format(StepPattern, step));
        var onWinAnimation = stepScene.GetAnimation("win");
        var staticStepAnimation = stepScene.GetAnimation("static");
        var activateAnimation = scene.GetAnimation(string.Format(StepPattern, step));
        var updateAnimation = stepScene.GetAnimation("update_key");
        var upgradeAnimation = stepScene.GetAnimation("upgrade_chest");
        var dimmedAnimation = stepScene.GetAnimation("dimmed");
        var containerSoundScene = soundScene.FindById("chest_sounds");
        var activateSound = containerSoundScene.FindById(string.Format(StepPattern, step)).GetSound();
        var winSound = containerSoundScene.FindById("chest_win").GetSound();
        return new ChestStep
        {
            Progress = progress,
            WinAction = onWinAnimation,
            ResetAction = staticStepAnimation,
            ActivateAction = activateAnimation,
            UpdateAnimation = updateAnimation,
            UpgradeAnimation = upgradeAnimation,
            DimmedAnimation = dimmedAnimation,
            ActivateSound = activateSound.ToSoundWrapper(),
            WinSound = winSound.ToSoundWrapper()
        };
    }

    public void InitChest(Core.ReelNetAPI.SpinResponse response)
    {
        // A chest is active only when the last denomination in the response equals its progressive
        // id; the setter also shows or hides the chest.
        IsActive = _denominationHelper.GetLastDenomination(response) == _progressiveId;
        var progressiveState = response.ProgressiveStates.Cast<ProgressiveState>().FirstOrDefault(x => x.id == _progressiveId);
        if (progressiveState != null)
        {
            SetStep(GetStep(progressiveState), false);
        }
    }

    private void ActivateChest()
    {
        _actionActivator.Action = _activateAction;
        _actionActivator.Start();
    }

    private void SetStep(int step, bool playSound)
    {
        // Clamps to the last step, so progress past the final checkpoint shows the top step.
        if (step >= _steps.Count)
        {
            step = _steps.Count - 1;
        }

        _currentStep = step;
        // Stopping first ends the running animation before the step's activate animation starts.
        _actionActivator.Stop();
        _actionActivator.Action = _steps[step].ActivateAction;
        _actionActivator.Start();
        if (playSound)
        {
            _steps[step].ActivateSound?.Play();
        }
    }

    private int GetStep(ProgressiveState state)
    {
        var newStep = 0;
        // Scans from the highest step down and takes the first step whose threshold is reached.
        // Example: thresholds [0,10,20] with progress 15 return 1, and progress 25 returns 2.
        for (var i = _steps.Count - 1; i >= 0; i--)
        {
            if (state.currentProgress >= _steps[i].Progress)
            {
                newStep = i;
                break;
            }
        }

        return newStep;
    }

    private bool IsWin(ProgressiveState state)
    {
        if (state.checkpoints == null)
        {
            return false;
        }

        // Only a START_BONUS_GAME checkpoint with a positive coordinate counts as a win; null
        // checkpoints count as no win.
        return state.checkpoints.Any(x => x.coordinate > 0 && x.winType == StartBonusCheckpointName);
    }

    private void StartWin(int step)
    {
        _steps[step].WinSound.Play();
        _actionActivator.Action = _steps[step].WinAction;
        _actionActivator.Start();
    }

    public void UpdateProgress(Core.ReelNetAPI.SpinResponse response, bool playSound)
    {
        if (!IsActive)
        {
            return;
        }

        var progressiveState = response.ProgressiveStates.Cast<ProgressiveState>()
            .FirstOrDefault(x => x.id == _progressiveId);
        if (progressiveState == null)
        {
            return;
        }

        var newStep = GetStep(progressiveState);
        // The activate animation and its sound play only when the step actually changes.
        if (_currentStep != newStep)
        {
            SetStep(newStep, playSound);
        }

        if (IsWin(progressiveState))
        {
            StartWin(newStep);
        }
    }

    public void ShowUpdate()
    {
        // Skipped while another chest animation is running, so the update animation doesn't start
        // over it.
        if (_actionActivator.Started)
        {
            return;
        }

        _actionActivator.Action = _steps[_currentStep].UpdateAnimation;
        _actionActivator.Start();
    }

    public void ShowUpgrade()
    {
        if (_actionActivator.Started)
        {
            return;
        }
        
        _actionActivator.Action = _steps[_currentStep].UpgradeAnimation;
        _actionActivator.Start();
    }

    public void EnableChest(bool enabled)
    {
        _actionActivator.Action = enabled ?
            _steps[_currentStep].ResetAction :
            _steps[_currentStep].DimmedAnimation;
        _actionActivator.Start();
    }

    public void ResetChest()
    {
        if (!IsActive)
        {
            return;
        }
        
        // The old index is kept so that its static animation plays before step 0's activate
        // animation.
        int currentStep = _currentStep;
        int newStep = _currentStep = 0;
        _actionActivator.Stop();
        _actionActivator.Action = new SequenceInterval(
            _steps[currentStep].ResetAction,
            _steps[newStep].ActivateAction
        );
        _actionActivator.Start();
    }
}

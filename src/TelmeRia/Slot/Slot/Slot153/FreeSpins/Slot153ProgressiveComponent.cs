/*
 * Runs the Slot153 free-spins progressive feature on top of the Slot119 progressive logic. It
 * supplies Slot153 versions of the state helper, fly target provider, slot switcher and animation
 * provider, and these share the progress step size. Bonus events toggle the paytable button, the
 * buffalo node, the jackpot banner and autospin music, and a repeating glow on the feature panel
 * runs while coins fly. When a bonus finishes, it fetches the game state from the server and
 * copies the last spin result into the current stop response.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using XLog;
using StartGameResponse = Slots.Common.API.Model.Machine.StartGameResponse;

namespace TelmeRia.Slot.Slot.Slot153.FreeSpins
{
    internal class Slot153ProgressiveComponent : Slot119ProgressiveComponent,
        IListener<Slot153Events.BonusStart>,
        IListener<Slot153Events.BonusJackpotWin>,
        IListener<Slot153Events.BonusFinish>,
        IListener<Slot153Events.BonusEnd>,
        IListener<SlotEvents.BonusFinished>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Slot153ProgressiveComponent");
        /// <summary>
        /// Step size of the progress counter, passed to the fly target provider, the slot switcher
        /// and the animation provider.
        /// </summary>
        private readonly int _progressStepSize;
        private ButtonNode _infoButton;
        private ControlNode _buffalo;
        private ControlNode _freeSpinFeaturePanel;
        private ControlNode _freeSpinFeaturePanelTxt;
        private ControlNode _jackpotWin;
        private ActionActivator _glowActionActivator;
        /// <summary>
        /// Set when coin flights end and cleared when they start; the glow action reads it at the
        /// top of each repeat.
        /// </summary>
        private bool _isStopGlowAnimation;

        public Slot153ProgressiveComponent(
            int[] freeSpinsSlotsPassOrder,
            int freeSpinsProgressiveIconId,
            int freeSpinsProgressiveIconFakeId,
            int iconFlyDelay,
            int progressStepSize
        ) : base(freeSpinsSlotsPassOrder, freeSpinsProgressiveIconId, freeSpinsProgressiveIconFakeId, iconFlyDelay)
        {
            _progressStepSize = progressStepSize;
        }

        public override void Initialize()
        {
            base.Initialize();
            _infoButton = MachineEnvironment.Footer.SlotFooter.PaytableButton;
            _buffalo = MachineEnvironment.SlotScene.FindById<ControlNode>("buffalo_static");
            _freeSpinFeaturePanel = MachineEnvironment.SlotScene.FindById<ControlNode>("fs_feature_panel");
            _freeSpinFeaturePanelTxt = MachineEnvironment.SlotScene.FindById<ControlNode>("fs_feature_panel_txt");
            _jackpotWin = MachineEnvironment.SlotScene.FindById<ControlNode>("jackpot_win");

            // The activator is driven by the game's frame pulse; the glow action is built once
            // here and replayed by its RepeatInterval.
            _glowActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse)
            {
                Action = GetGlowAction()
            };
        }

        protected override void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            base.OnGameStart(current, previous);

            // Hides the paytable button when the game starts with free spins already pending.
            if (current.FreeSpins.Count > 0)
            {
                _infoButton.Hidden = true;
            }
        }

        protected override Slot119ProgressiveStateHelper CreateProgressiveStateHelper() => new Slot153ProgressiveStateHelper();

        protected override Slot119FlyTargetProvider CreateFlyTargetProvider() => new Slot153FlyTargetProvider(
            MachineEnvironment.SlotScene,
            ProgressiveStateHelper,
            _progressStepSize
        );

        protected override Slot119SlotSwitcher CreateSlotSwitcher(MultiReelEngines multiReelEngines, Slot119ProgressiveStateHelper stateHelper) =>
            new Slot153SlotSwitcher(MachineEnvironment.SlotScene, multiReelEngines, stateHelper, _progressStepSize);

        protected override Slot119AnimationActionsProvider CreateAnimationActionsProvider(MultiReelEngines multiReelEngines) =>
            new Slot153AnimationActionsProvider(MachineEnvironment.SlotScene, multiReelEngines, FreeSpinsProgressiveIconFakeId, _progressStepSize);

        protected override AbstractIntervalAction GetFlyAndSubstituteAction(
            IconIndex icon,
            int reelEngineIndex,
            ControlNode flyObject,
            Slot119FlyTarget flyTarget,
            Vector2D holderPosition,
            int delay
        )
        {
            var animation = AnimationActionsProvider.GetFlyingObjectsAnimation(reelEngineIndex, flyObject, flyTarget, icon, holderPosition);
            var substituteAction = AnimationActionsProvider.GetSubstituteAction(reelEngineIndex, icon);

            // The timeline is: wait for delay, play the coin-fly sound, then run the fly animation
            // alongside the icon substitution, which starts 100 ms later. For example, a delay of
            // 300 plays the sound at 300 ms and starts the substitution at 400 ms.
            return new SequenceInterval(
                new DelayAction(delay),
                new FuncIntervalAction(() =>
                {
                    SoundSwitcher.PlayCoinFlyStartSound();
                }),
                new ParallelInterval(
                    new SequenceInterval(
                        new DelayAction(100),
                        substituteAction),
                    animation));
        }

        private AbstractIntervalAction GetGlowAction()
        {
            var animation = _freeSpinFeaturePanel.GetAnimation("anim");
            // Each repeat first checks the stop flag and stops the activator, so the glow ends at
            // an iteration boundary after OnCoinsFlyEnded rather than mid-cycle. Each repeat also
            // replays the panel animation and waits its full duration.
            return new RepeatInterval(new MultipleFactoredLazyAction(() =>
            {
                if (_isStopGlowAnimation)
                {
                    _glowActionActivator.Stop();
                }

                var resetAction = new FuncIntervalAction(() =>
                {
                    // "default" is posted first so that "anim" is posted from the start state on
                    // every cycle.
                    _freeSpinFeaturePanel.PostStateMachineEvent("default");
                    _freeSpinFeaturePanel.PostStateMachineEvent("anim");
                });

                return new SequenceInterval(resetAction, new DelayAction(animation.DurationInMilliseconds));
            }));
        }

        protected override void GameSceneActiveChanged(GameComponent obj)
        {
            base.GameSceneActiveChanged(obj);

            // Pauses the glow while the game scene is inactive and resumes it when the scene is
            // active again; this is skipped until the glow has been started.
            if (_glowActionActivator != null && _glowActionActivator.Started)
            {
                _glowActionActivator.Pause = !obj.Active;
            }
        }

        public void Handle(Slot153Events.BonusStart message)
        {
            _infoButton.Hidden = true;

            //Buffalo
            _buffalo.PostStateMachineEvent("default");
            // The buffalo is reset to "default" and then hidden for the bonus. Autospin music
            // stopped here is resumed by the BonusEnd handler.
            _buffalo.PostStateMachineEvent("hide");

            if (MachineEnvironment.SlotState.IsAutospins)
            {
                SoundSwitcher.StopAutoSpinMusic();
            }
        }

        public void Handle(Slot153Events.BonusJackpotWin message)
        {
            _jackpotWin.PostStateMachineEvent("default");
            // The state name is "jp_win_" followed by the message's JackpotName.
            _jackpotWin.PostStateMachineEvent("jp_win_" + message.JackpotName);
        }

        /// <summary>
        /// As async void, this returns to the event dispatch before the server reply arrives. A
        /// null response from a failed or cancelled request leaves the stop response unchanged.
        /// </summary>
        public async void Handle(Slot153Events.BonusFinish message)
        {
            StartGameResponse response = await GetStartGameResponse();

            if (response == null)
                return;

            var stopResponse = GameStateMachine.Stop.CurrentResponse;
            var lastSpinResult = response.lastSpinResult;
            var lastSpinResponse = SpinResponseProvider.ToInternalSpinResponse(lastSpinResult);
            // Overwrites the current stop response with the server's last spin result, so later
            // stop handling sees the post-bonus free spins, scatter flag, bonus flag, progressive
            // states and game zones. IsScatter is derived: three pending free spins give true,
            // none give false.
            stopResponse.FreeSpins = lastSpinResponse.FreeSpins;
            stopResponse.IsScatter = lastSpinResponse.FreeSpins.Count > 0;
            stopResponse.IsBonus = lastSpinResponse.IsBonus;
            stopResponse.ProgressiveStates = lastSpinResponse.ProgressiveStates;
            stopResponse.ActiveGameZones = lastSpinResponse.ActiveGameZones;
        }

        public void Handle(Slot153Events.BonusEnd message)
        {
            _infoButton.Hidden = false;

            if (MachineEnvironment.SlotState.IsAutospins)
            {
                SoundSwitcher.PlayAutoSpinMusic();
            }
        }

        private async Task<StartGameResponse> GetStartGameResponse()
        {
            // Calls the state endpoint for the current game sub-type and repeats while the call
            // fails. Cancellation returns null silently; any other exception is logged and also
            // returns null.
            StartGameResponse response = null;
            try
            {
                using (var ts = new CancellationTokenSource())
                {
                    response = await MachineEnvironment.SlotRequestFacade
                        .CallAndRepeatWhileFails(async () =>
                        {
                            GameInfo gameInfo = MachineEnvironment.GameInfo;
                            return await MachineEnvironment.GameService.StateAsync(
                                gameInfo.gameSubTypeId);
                        }, ts.Token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error("Unable to get start game response: " + e.Message, null);
            }

            return response;
        }

        public void Handle(SlotEvents.BonusFinished message)
        {
            _buffalo.PostStateMachineEvent("default");
        }

        protected override void OnFreeSpinsStart(SpinResponse current)
        {
            base.OnFreeSpinsStart(current);
            _infoButton.Hidden = true;
        }

        protected override void OnFreeSpinsEnd(SpinResponse current)
        {
            base.OnFreeSpinsEnd(current);
            _infoButton.Hidden = false;

            // The buffalo is hidden and then reset, so it ends in its "default" state after free
            // spins.
            _buffalo.PostStateMachineEvent("hide");
            _buffalo.PostStateMachineEvent("default");
        }

        protected override void OnCoinFlyStarted(GameComponent obj, Slot119FlyTarget target)
        {
            // Each coin landing updates the remaining-to-unlock display and the progressive
            // counter with the target's progress, then replays the panel text animation.
            FlyTargetProvider.UpdateMoreToUnlock(target.Progress);
            ProgressiveUpdater.UpdateProgressiveCounter(target.Progress);

            _freeSpinFeaturePanelTxt.PostStateMachineEvent("default");
            _freeSpinFeaturePanelTxt.PostStateMachineEvent("anim");
        }

        protected override void OnCoinFlyEnded(ControlNode obj, Slot119FlyTarget target)
        {
            // Hands the finished flying node back to FlyObjectProvider.
            FlyObjectProvider.Push(obj);
        }

        protected override void OnCoinsFlyStarted()
        {
            // Clearing the flag lets the glow keep repeating until OnCoinsFlyEnded sets it again.
            _glowActionActivator.Start();
            _isStopGlowAnimation = false;
        }

        protected override void OnCoinsFlyEnded()
        {
            _isStopGlowAnimation = true;
        }
    }
}

/*
 * Runs the sticky-icon respin feature on top of the shared respin animation base. Run checks the
 * respin detector and, when it reports activity, holds the awaiter while it animates and sticks
 * respin icons and moves the jackpot panel marker if the sticky jackpot index changed. It then
 * starts respins on the first respin and stops them on the last. Stopping plays the final
 * animation, runs the base stop, swaps the main reels for random icons, zeroes the footer win,
 * shows a jackpot popup and resets the panel. Initialize must run before any of this, because it
 * creates the popup controller and the panel animator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Interfaces;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Animations;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot170.Detectors;
using TelmeRia.Slot.Slot.Slot170.Jackpot;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.SlotUi;

namespace TelmeRia.Slot.Slot.Slot170.Animations
{
    internal class Slot170FreeSpinsAnimationComponent : Slot137FreeSpinsAnimationComponent
    {
        /// <summary>
        /// Length of the idle interval that keeps the final parallel animation running.
        /// </summary>
        private const int AnimationDurationRapidFire = 2800;
        /// <summary>
        /// The social popup serves jackpot indexes 9 and 10, and the plain popup serves indexes 1
        /// to 8; see ShowPopup.
        /// </summary>
        private const string SocialJackpotPopupSceneObject = "slot/popups/rapid_fire_shared/scene.object";
        private const string JackpotPopupSceneObject = "slot/popups/rapid_fire/scene.object";
        private readonly IReelsEffect _frameGlowEffect;
        private readonly IActivityStickyIconsWithJackpotDetector _activityStickyIconsWithJackpotDetector;
        private readonly Slot170ReSpinsActivityEngineDetector _activityReSpinsEngineDetector;
        private readonly Slot170JackpotComponent _jackpotComponent;
        private readonly Slot170ReSpinStickyIconComponent _reSpinStickyIconComponent;
        private readonly Slot170JackpotTokenListenerHelper _jackpotTokenListenerHelper;
        private SlotPopupController _slotPopupController;
        private Slot170QuickHitFeatureAnimator _quickHitFeatureAnimator;

        protected override int ReSpinCountCorrection => 0;

        public Slot170FreeSpinsAnimationComponent(Slot137AnimReelEngineComponent animReelEngineComponent, IList<ILandingAnimator> landingAnimators, ISlot137Config slotConfig, IRespinHelper respinHelper, ISlot137RespinCounterPanel counterPanel, ISlot137RespinSoundsProvider respinSoundsProvider, int animEngineIndex, int regularEngineIndex, IActivityStickyIconsWithJackpotDetector activityStickyIconsWithJackpotDetector, Slot170ReSpinsActivityEngineDetector activityReSpinsEngineDetector, Slot170JackpotComponent jackpotComponent, Slot170ReSpinStickyIconComponent reSpinStickyIconComponent, Slot170JackpotTokenListenerHelper jackpotTokenListenerHelper, IReelsEffect frameGlowEffect) : base(animReelEngineComponent, landingAnimators, slotConfig, respinHelper, counterPanel, respinSoundsProvider, animEngineIndex, regularEngineIndex)
        {
            _activityStickyIconsWithJackpotDetector = activityStickyIconsWithJackpotDetector;
            _activityReSpinsEngineDetector = activityReSpinsEngineDetector;
            _jackpotComponent = jackpotComponent;
            _reSpinStickyIconComponent = reSpinStickyIconComponent;
            _jackpotTokenListenerHelper = jackpotTokenListenerHelper;
            _frameGlowEffect = frameGlowEffect;
        }

        public override void Initialize()
        {
            base.Initialize();
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _quickHitFeatureAnimator = new Slot170QuickHitFeatureAnimator((MultiEngineMachineEnvironment)MachineEnvironment);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.Exited += InitGameOnExited;
        }

        public override void Unsubscribe()
        {
            // GameStateMachine can be null at this point; in that case only the base unsubscribe
            // runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.Exited -= InitGameOnExited;
            }
            
            base.Unsubscribe();
        }

        /// <summary>
        /// Returns early when the restored state has free spins left. Otherwise the marker position
        /// is the restored icon count minus four: six restored icons give position 2, and fewer
        /// than four play nothing.
        /// </summary>
        private async void InitGameOnExited()
        {
            if (SpinResult.totalFreeSpins > 0)
            {
                return;
            }

            var storedIconsIndexes = SpinResult.FindRestoredIcons();
            var quickHitOnWheelPositionIndex = storedIconsIndexes.Count - 4;

            if (quickHitOnWheelPositionIndex >= 0)
            {
                await ActionLauncher.StartActionAsync(_quickHitFeatureAnimator.GetQuickHitFeatureAction(quickHitOnWheelPositionIndex, 0, 0));
            }
        }

        protected override IActionSlotSwitcher CreateSlotSwitcher()
        {
            var switcher = new Slot170SlotSwitcher(_reelEngines, CounterPanel, MachineEnvironment.SlotScene, AnimEngineIndex, RegularEngineIndex, SlotConfig);
            // The switcher is initialized here, before the base receives it.
            switcher.Initialize();
            return switcher;
        }

        protected override AbstractIntervalAction GetRespinsFinalAnimation()
        {
            // The base respin end animation is replaced by an empty one; StopRespinsAsync plays
            // FinalAnimateRapidFires before the base stop instead.
            return new EmptyIntervalAction(0);
        }

        protected override AbstractIntervalAction GetPanelRecoveryAction()
        {
            return CounterPanel.GetShowAction();
        }

        /// <summary>
        /// When the detector reports no respin, the method returns before AddRef, so the caller is
        /// not held. Otherwise AddRef and Release bracket every await, so the caller waits for the
        /// whole sequence.
        /// </summary>
        public override async void Run(Awaiter<bool> awaiter)
        {
            var currentResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;

            if (!_activityReSpinsEngineDetector.IsActive(currentResponse.ViewReels, currentResponse, previousResponse))
            {
                return;
            }

            awaiter.AddRef();

            // ProcessRespin runs on every active respin, including the first and the last, before
            // any start or stop.
            await ProcessRespin(currentResponse, previousResponse);

            if (_activityReSpinsEngineDetector.IsFirstReSpin(currentResponse, previousResponse))
            {
                await StartRespinsAsync(currentResponse.ReSpinCount);
            }

            // The first and last checks are independent, so if both hold for one response, respins
            // start and then stop within this call.
            if (_activityReSpinsEngineDetector.IsLastReSpin(currentResponse, previousResponse))
            {
                await StopRespinsAsync();

                // Icons stay stuck until the base stop has completed.
                _reSpinStickyIconComponent.UnStickIcons();
            }

            awaiter.Release();
        }

        private Task ProcessRespin(SpinResponse currentResponse, SpinResponse previousResponse)
        {
            var newStickyJackpotIndex = _activityStickyIconsWithJackpotDetector.GetNewStickyJackpotIndex(currentResponse, previousResponse);
            var previousStickyJackpotIndex = _activityStickyIconsWithJackpotDetector.GetPreviousStickyJackpotIndex(previousResponse);
            var isActive = _activityStickyIconsWithJackpotDetector.IsActive(currentResponse.ViewReels, currentResponse, previousResponse);

            var processRespinActions = new List<AbstractIntervalAction>{
                _reSpinStickyIconComponent.AnimateAndStickyRespinIcons()
            };

            // The panel marker moves only when the detector is active, the index has changed and a
            // previous index exists; a previous index of -1 skips the move.
            if (isActive && newStickyJackpotIndex != previousStickyJackpotIndex && previousStickyJackpotIndex >= 0)
            {
                processRespinActions.Add(QuickHitIconOnJackpotPanelAnimation(newStickyJackpotIndex, previousStickyJackpotIndex));
            }

            // The sticking animation and the optional marker move run together.
            return ActionLauncher.StartActionAsync(new ParallelInterval(processRespinActions));
        }

        protected override async Task StartRespinsAsync(int respinsCount)
        {
            // The frame glow finishes before the base respin start begins.
            await ActionLauncher.StartActionAsync(_frameGlowEffect.GetEffectAction());

            await base.StartRespinsAsync(respinsCount);

            // The panel switches to its trigger state only after the base start completes.
            _quickHitFeatureAnimator.SetTriggered();
            _jackpotComponent.ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue, "trigger");
        }

        protected override async Task StopRespinsAsync()
        {
            var currentSpinResponse = GameStateMachine.Stop.CurrentResponse;
            var prevSpinResponse = GameStateMachine.Stop.PreviousResponse;
            // The sticky jackpot index is read from the responses before any await, and it later
            // chooses which popup to show.
            var stickyIndex = _activityStickyIconsWithJackpotDetector.GetNewStickyJackpotIndex(currentSpinResponse, prevSpinResponse);

            await ActionLauncher.StartActionAsync(FinalAnimateRapidFires());
            await base.StopRespinsAsync();

            // The main engine's icons are replaced once the final animation and the base stop have
            // finished. The footer win is then zeroed before the popup appears.
            ResetViewReels();
            ResetWinAmountOnFooterPanel();

            // StickyIndexes.Count is passed to the popup as the rapid fire count.
            await ShowPopup(currentSpinResponse.CollapsingWinAmount, stickyIndex, currentSpinResponse.StickyIndexes.Count);

            // The panel returns to its default state only after the popup task completes.
            ResetJackpotPanel();
        }

        private void ResetViewReels()
        {
            var mainEngine = _reelEngines[0];
            for (var i = 0; i < mainEngine.ReelConfig.ReelCount; i++)
            {
                for (var j = 0; j < mainEngine.ReelConfig.LineCount; j++)
                {
                    // Each stopped icon of engine 0 gets a random id from
                    // IconsForSubstituteAfterReSpin; the null-conditional skips cells that have no
                    // stopped entity.
                    mainEngine.GetStopedEntity(i, j)?.Set(DrawIndex, Slot170Constants.IconsForSubstituteAfterReSpin.RandomElement());
                }
            }
        }

        private void ResetWinAmountOnFooterPanel()
        {
            // A Win of zero clears the win amount shown on the footer.
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(0, 0));
        }

        private void ResetJackpotPanel()
        {
            _quickHitFeatureAnimator.ResetPanel();
            _jackpotComponent.ChangeStateSocialJackpotPanel(MachineEnvironment.BetManager.TotalFeatureValue, "default");
        }

        private AbstractIntervalAction QuickHitIconOnJackpotPanelAnimation(int newStickyJackpotIndex, int previousStickyJackpotIndex)
        {
            // The last argument is 1 here, while the replay in InitGameOnExited passes 0.
            return _quickHitFeatureAnimator.GetQuickHitFeatureAction(newStickyJackpotIndex, previousStickyJackpotIndex, 1);
        }
        
        private AbstractIntervalAction FinalAnimateRapidFires()
        {
            var spinAnimationScene = ((MultiEngineMachineEnvironment)MachineEnvironment).MultiReelEngines.ReelEngines[5].IconModel.Icon(13, true);
            // The animation node is the first child of that icon's scene, and the "anim" event is
            // posted to it.
            var spinAnimation = spinAnimationScene.GetChildren().First();

            // All four actions run in parallel, so the panel's complete action starts together
            // with the animation and the sound, and the idle interval sets the minimum length.
            var animateRespinAction = new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => { spinAnimation.PostStateMachineEvent("anim"); }),
                RespinSoundsProvider.GetPlayRespinFinalSoundAction(),
                new EmptyIntervalAction(AnimationDurationRapidFire),
                CounterPanel.GetCompleteAction()
            };

            return new ParallelInterval(animateRespinAction);
        }
        
        private async Task ShowPopup(long winAmount, int jackpotActualIndex, int countRapidFires)
        {
            // Only indexes 1 to 10 produce a popup; 0, negative values and values above 10 return
            // without one.
            if (jackpotActualIndex <= 0 || jackpotActualIndex > 10)
            {
                return;
            }
            
            string stateId;
            long jackpotWin;
            string sceneObject;
            
            // Indexes 9 and 10 use the social popup with state page_13_x or page_14_x, so index 9
            // with a nonzero win gives page_13_1. The prize comes from the token helper.
            if (jackpotActualIndex > 8)
            {
                var sceneIndex = GetSceneIndex(winAmount);
                var jackpotSceneIndex = jackpotActualIndex + 4;
                
                stateId = $"page_{jackpotSceneIndex}_{sceneIndex}";
                sceneObject = SocialJackpotPopupSceneObject;
                jackpotWin = _jackpotTokenListenerHelper.JackpotPrize;
            }
            else
            {
                var sceneIndex = GetSceneIndex(winAmount);

                stateId = $"page{sceneIndex}";
                sceneObject = JackpotPopupSceneObject;
                // Indexes 1 to 8 use the plain popup with state page1 or page2, and take the
                // panel's jackpot at the zero-based position index - 1.
                jackpotWin = (long)_jackpotComponent.Panel.GetActualJackpot(jackpotActualIndex - 1);
            }

            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot170JackpotPopup>(sceneObject);
            popup.PreInit(jackpotWin, winAmount, jackpotWin + winAmount, countRapidFires);
            popup.SetState(stateId);
            
            // Both balance messages are sent before the popup is shown, and they add jackpotWin to
            // the current coins.
            MachineEnvironment.EventAggregator.SendMessage(new UserStatusMessage(MachineEnvironment.GameSession.CurrentCoins + jackpotWin));
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.UpdateUserBalance(jackpotWin));
            await _slotPopupController.ShowAsyncV3(popup);
        }

        private static byte GetSceneIndex(long winAmount)
        {
            // Scene 2 is used for a zero win and scene 1 for any other win.
            return winAmount == 0 ? (byte)2 : (byte)1;
        }
    }
}

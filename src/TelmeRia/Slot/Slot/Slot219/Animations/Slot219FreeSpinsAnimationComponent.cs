/*
 * Builds the free-spin, respin and stop animations for a multi-engine slot with an extra engine at
 * index 5, whose single top cell holds a bonus icon read by the bonus-reel logic. Start and stop
 * actions are made per engine and run in parallel through the helper, while line and scatter wins
 * use only the regular engine. During respins the component writes the count-feature value into
 * that cell, switches the denomination panel's bonus reel, and on stop redraws engine 0 from the
 * current response. When the bonus icon is a jackpot or multiplier id, the final cash-icon
 * animation adds a coin flight, a glow and a footer win update. Initialize must run first, since
 * it resolves the drawable index and footer nodes the later steps use.
 */
namespace TelmeRia.Slot.Slot.Slot219.Animations
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Core.Sounds;
    using TelmeRia.Slot.Actions;
    using TelmeRia.Slot.Actions.Lines;
    using TelmeRia.Slot.Actions.Stop;
    using TelmeRia.Slot.Components.LandingAnimator;
    using TelmeRia.Slot.Components.ReelsEffects;
    using TelmeRia.Slot.Interfaces;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
    using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
    using TelmeRia.Slot.Slot.Slot137;
    using TelmeRia.Slot.Slot.Slot137.Animations.Actions;
    using TelmeRia.Slot.Slot.Slot137.Respins;
    using TelmeRia.Slot.Slot.Slot178;
    using TelmeRia.Slot.Slot.Slot178.Animation;
    using TelmeRia.Slot.Slot.Slot219.Denomination;
    using TelmeRia.Slot.Slot.Slot219.ReSpin;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.Utils.Machines;
    using MultiEngineFreeSpinAnimationComponent = TelmeRia.Slot.MultiEngine.Actions.Lines.MultiEngineFreeSpinAnimationComponent;
    using TelmeRia.Core.BaseGame.Config;

    internal class Slot219FreeSpinsAnimationComponent : Slot178FreeSpinsAnimationComponent
    {
        /// <summary>
        /// Pause that closes the glow sub-sequence in FinalAnimateMightyCashIcons, after the glow
        /// is switched off.
        /// </summary>
        private const int DelayAfterFinalAnimation = 2000;
        /// <summary>
        /// Id of the footer node that is activated, animated with "fly_bonus_reel_coins" and then
        /// deactivated around the bonus-reel win.
        /// </summary>
        private const string WinFlyCoins = "flying_coins";
        /// <summary>
        /// Id of the footer node that is shown, sent the "x2" event and then hidden while the
        /// footer win is updated.
        /// </summary>
        private const string WinFrameGlow = "total_win_glow";
        
        /// <summary>
        /// Each detector is queried with a null first argument in CreateSlotStopAction, and only to
        /// choose the stop delay.
        /// </summary>
        private readonly IActivityEngineDetector _freeSpinDetector = new FreeSpinsActivityEngineDetector();
        private readonly IActivityEngineDetector _reSpinDetector = new ReSpinsActivityEngineDetector();
        private readonly Slot219Helper _slotHelper;
        private readonly Slot219DenominationPanelComponent _denominationPanelComponent;
        /// <summary>
        /// Entity component that selects which icon a reel cell draws; every entity.Set call in
        /// this class writes through it.
        /// </summary>
        private Index _drawableIndex;
        private AbstractNode _winFlyingObject;
        private AbstractNode _winGlowObject;   

        public Slot219FreeSpinsAnimationComponent(
            ISlot137AnimReelEngine animReelEngine,
            IList<ILandingAnimator> landingAnimators,
            ISlot137Config slotConfig,
            IRespinHelper respinHelper,
            ISlot137RespinCounterPanel counterPanel,
            ISlot137RespinSoundsProvider respinSoundsProvider,
            int animEngineIndex,
            int regularEngineIndex,
            IActivityReSpinDetector activityReSpinsEngineDetector,
            Slot178ReSpinStickyIconComponent reSpinStickyIconComponent,
            Slot178SoundComponent soundsComponent,
            IReelsEffect frameGlowEffect,
            Slot219DenominationPanelComponent denominationPanelComponent,
            Slot219Helper slotHelper)
            : base(animReelEngine, landingAnimators, slotConfig, respinHelper, counterPanel, respinSoundsProvider, animEngineIndex, regularEngineIndex,
                activityReSpinsEngineDetector, reSpinStickyIconComponent, soundsComponent, frameGlowEffect)
        {
            _denominationPanelComponent = denominationPanelComponent;
            _slotHelper = slotHelper;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Resolved once here, so ScatterToStartRespinsAnimation and SetViewReels would write
            // through an unset index if they ran before Initialize.
            _drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);

            _winFlyingObject = MachineEnvironment.Footer.SlotFooter.RootComponent.FindById<AbstractNode>(WinFlyCoins);

            _winGlowObject = MachineEnvironment.Footer.SlotFooter.RootComponent.FindById<AbstractNode>(WinFrameGlow);
        }

        /// <summary>
        /// Keeps only sticky icons whose reel index is below 5. For example, icons reported on
        /// reels 2 and 5 leave only the reel 2 icon, because the engine-5 cell is handled
        /// separately in ScatterToStartRespinsAnimation.
        /// </summary>
        protected override IList<IconIndex> GetStickyIcons(SpinResponse spinResponse) =>
            base.GetStickyIcons(spinResponse).Where(x => x.Reel < 5).ToList();

        protected override AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            // Creates one StartSpinAction per engine index i from that engine's anticipator,
            // anticipation config, line renderer and free-spin config, and lets the helper combine
            // them; 5 is the same final argument CreateSlotStopAction passes when a feature is
            // active.
            return _slotHelper.CreateAllEnginesParallelAction(
                _reelEngines,
                i =>
                    new StartSpinAction(
                        _reelEngines[i],
                        MachineEnvironment.AnticipatorActivator[i],
                        _gameConfigs[i].AnticipationConfig,
                        _linesRenderObjects[i],
                        MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(),
                        _gameConfigs[i].FreeSpinConfig), 
                5);
        }

        /// <summary>
        /// Line wins are animated for the regular engine only, with the free-spin win sound,
        /// whatever the other engines show.
        /// </summary>
        protected override AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new Slot137FreeSpinLineAction(
                _reelEngines[RegularEngineIndex],
                _responseHolder.SubWinLines[RegularEngineIndex],
                _slotParams.MultiLineModels[RegularEngineIndex],
                _linesRenderObjects[RegularEngineIndex],
                spinConfig,
                MachineEnvironment.FreeSpinSoundModel.GetWinSound());
        }

        /// <summary>
        /// Unlike the line action, the scatter animation takes the regular spin config and regular
        /// sound model instead of the free-spin ones, and gets the scatter icon ids from the slot
        /// params.
        /// </summary>
        protected override AbstractIntervalAction CreateScatterAnimation(SpinResponse response) =>
            new Slot137ScatterLineAction(
                _reelEngines[RegularEngineIndex],
                _responseHolder.SubViewReels[RegularEngineIndex],
                _responseHolder.SubWinLines[RegularEngineIndex],
                _slotParams.MultiLineModels[RegularEngineIndex],
                _linesRenderObjects[RegularEngineIndex],
                GetRegularSpinConfig(),
                "repeated",
                GetRegularSoundModel().GetWinSound(),
                GetRegularSoundModel().GetStartSpinSound(),
                MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex).ToList());

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response, ISpinConfig spinConfig, IReelSoundModel soundModel)
        {
            // The landing animators get the response under the Stop state before the stop actions
            // are built, and these same animators are passed into every stop action below.
            BaseLandingAnimator.ProcessResponse<SpinResponse>(GameStateMachine.Stop, LandingAnimators);

            // Local factory that the helper calls per engine index i, giving each engine its own
            // view reel, configs, anticipator and the shared landing animators.
            AbstractIntervalAction AnimationCreator(int i) => new SequentialAnticipatedSlotStopActionWithLandingAnimation(
                i, 
                _reelEngines[i],
                _responseHolder.SubViewReels[i],
                _gameConfigs[i].FreeSpinConfig,
                _gameConfigs[i].AnticipationConfig,
                soundModel,
                MachineEnvironment.AnticipatorActivator[i],
                LandingAnimators,
                true,
                AnticipationSound);
            
            // Gives 5 when either the respin or the free-spin detector reports activity between
            // the previous and current response, and -1 otherwise. For example, a stop that
            // triggers free spins is built with 5, and a plain stop with -1.
            var delay = _reSpinDetector.IsActive(null, CurrentResponse, PreviousResponse) ||
                        _freeSpinDetector.IsActive(null, CurrentResponse, PreviousResponse)
                ? 5
                : -1;
            
            return _slotHelper.CreateAllEnginesParallelAction(_reelEngines, AnimationCreator, delay);
        }

        protected override AbstractIntervalAction ScatterToStartRespinsAnimation(SpinResponse current)
        {
            var countFeature = current.GetCountFeature();
            // Top cell of engine 5, written in both branches below.
            var entity = _reelEngines[5].GetStopedEntity(0, 0);
            // With a positive count, the cell is drawn as icon id equal to the count, so a count
            // of 3 draws icon 3.
            if (countFeature.count > 0)
            {
                entity.Set(_drawableIndex, countFeature.count);
                // Only in the listed game stages is the bonus reel enabled and engine 5 added to
                // the sticky indexes, with the count also stored in the response's view reels so
                // later reads of that reel see the same value.
                if (Slot219Constants.GameStagesToActivateBonusReel.Contains(current.GameStage))
                {
                    _denominationPanelComponent.EnableBonusReel(true);
                    CurrentResponse.StickyIndexes.Add(5);
                    CurrentResponse.ViewReels[5][0] = countFeature.count;
                    ((Slot219ReSpinStickyIconComponent)_reSpinStickyIconComponent).StickBonusIconsAsync();   
                }
            }
            else
            {
                // A zero or negative count draws icon 28 in the cell and dims the bonus reel.
                entity.Set(_drawableIndex, 28);
                _denominationPanelComponent.EnableBonusReel(false);
            }

            // The base animation runs after the cell and panel are updated, so it starts from the
            // new state.
            return base.ScatterToStartRespinsAnimation(current);
        }

        protected override Task StartRespinsAsync(int count)
        {
            // The bonus icon is read from engine 5's view; ids 46 and 28 dim the bonus reel before
            // the base starts the respins, and any other id leaves the panel unchanged.
            var bonusIconId = Slot219Helper.GetBonusIcon(_responseHolder.SubViewReels[5]);
            if (bonusIconId == 46 || bonusIconId == 28)
            {
                _denominationPanelComponent.EnableBonusReel(false);
            }
            return base.StartRespinsAsync(count);
        }

        protected override async Task StopRespinsAsync()
        {
            // The base respin stop finishes first; then the bonus reel goes back to its
            // denomination-driven state and engine 0 is redrawn from the current response.
            await base.StopRespinsAsync();

            _denominationPanelComponent.ShowBonusReel();

            SetViewReels(_reelEngines[0], CurrentResponse.ViewReels);
        }

        protected override AbstractIntervalAction RespinsRecoveryAnimation(SpinResponse current)
        {
            // Restores the panel after a recovery the same way: ids 46 and 28 dim the bonus reel,
            // a multiplier id in a bonus-reel stage enables it, and any other case leaves it
            // unchanged.
            var bonusIconId = Slot219Helper.GetBonusIcon(_responseHolder.SubViewReels[5]);
            if (bonusIconId == 46 || bonusIconId == 28)
            {
                _denominationPanelComponent.EnableBonusReel(false);
            }
            else if(Slot219Constants.MultiplierIconsIds.Contains(bonusIconId) && Slot219Constants.GameStagesToActivateBonusReel.Contains(current.GameStage))
            {
                _denominationPanelComponent.EnableBonusReel(true);
            }
            
            return base.RespinsRecoveryAnimation(current);
        }

        /// <summary>
        /// Redraws stopped entities from viewReels, looping over the engine's reel count and over
        /// each column's rows. Cells holding id 28 are skipped so they keep their current drawable,
        /// and null entities are ignored. viewReels needs at least ReelCount columns.
        /// </summary>
        protected virtual void SetViewReels(Core.ReelEngine engine, List<List<int>> viewReels)
        {
            for (var i = 0; i < engine.ReelConfig.ReelCount; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var iconId = viewReels[i][j];
                    if (iconId == 28) continue;
                    var entity = engine.GetStopedEntity(i, j);

                    entity?.Set(_drawableIndex, iconId);
                }
            }
        }

        protected override AbstractIntervalAction FinalAnimateMightyCashIcons(SpinResponse current, SpinResponse previous)
        {
            var isReSpin = Slot219Constants.GameStagesToActivateBonusReel.Contains(current.GameStage);
            // The plain base animation is used unless the denomination is high or the game stage
            // is a bonus-reel stage.
            if (!_denominationPanelComponent.IsHighDenomination() && !isReSpin)
            {
                return base.FinalAnimateMightyCashIcons(current, previous);
            }
            
            var bonusIconId = Slot219Helper.GetBonusIcon(_responseHolder.SubViewReels[5]);
            // Beyond that, the bonus icon must be a jackpot id or a multiplier id, otherwise the
            // base animation is used.
            var validBonusIcons = Slot178Constants.JackpotIconIds.Contains(bonusIconId) || Slot219Constants.MultiplierIconsIds.Contains(bonusIconId);
            if (!validBonusIcons)
            {
                return base.FinalAnimateMightyCashIcons(current, previous);
            }

            // The sound node id is built from the icon id, for example "multiplier_win_" followed
            // by the id; a missing node gives a null sound, which Play skips.
            var winSound = UtilsV3.GetSound(MachineEnvironment.SoundsScene.FindById<AbstractNode>($"multiplier_win_{bonusIconId}"));

            // Runs the base animation, then plays the sound and shows the coins. Next the bonus
            // icon animation, the coin flight and the glow sequence run in parallel, and finally
            // the coins are hidden.
            return new SequenceInterval(
                base.FinalAnimateMightyCashIcons(current, previous),
                new FuncIntervalAction(() =>
                {
                    winSound?.Play();
                    Slot178Helper.ActivateObject(_winFlyingObject);
                }), 
                new ParallelInterval(
                    ((Slot219ReSpinStickyIconComponent)_reSpinStickyIconComponent).AnimateSingleBonusIcon(new IconIndex(0, 0, bonusIconId, true)),
                    _winFlyingObject.GetAnimation("fly_bonus_reel_coins"),
                    new SequenceInterval(
                        new ParallelInterval(
                            new DelayAction(333),
                            new FuncIntervalAction(() => Slot178Helper.ActivateObject(_winGlowObject))),
                        new FuncIntervalAction(() => MachineEnvironment.Footer.SetWin(current.WinAmount, 0)),
                        _winGlowObject.PostStateMachineEventAndWait("x2"),
                        new FuncIntervalAction(() => Slot178Helper.DeactivateObject(_winGlowObject)),
                        new DelayAction(DelayAfterFinalAnimation))),
                new FuncIntervalAction(() => Slot178Helper.DeactivateObject(_winFlyingObject)));
        }
    }
}

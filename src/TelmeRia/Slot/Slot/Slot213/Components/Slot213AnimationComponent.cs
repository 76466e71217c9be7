/*
 * Plays the rock, red-tornado and multiplier overlay animations of a slot machine across its spin
 * states. When a request state is entered with a response, sticky icons are refreshed and an
 * overlay animation model is started in the background as _landingIconsCreateTask. When reel 0
 * stops, scatter and tornado icons are hidden and the rock landing animation plays. Run then
 * awaits the same task and plays, in turn, the rock update or jackpot flow, the red-spell
 * lightning sequence and the multiplier reveal. It records which rock positions are left to
 * delete. Those rocks are blown up and removed when the next request state begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot213.AnimationProviders;
using TelmeRia.Slot.Slot.Slot213.Controllers;
using TelmeRia.Slot.Slot.Slot213.Events;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using UtilsV3 = Slots.Common.Utils.Machines.UtilsV3;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Ties the reel engine, overlay icon controllers and scene nodes together, so it must be
    /// initialized before Subscribe and Run use the scene nodes and controllers.
    /// </summary>
    class Slot213AnimationComponent : SlotComponent, IRunnerComponent
    {
        /// <summary>
        /// Delay passed to EmptyIntervalAction in the jackpot flow; it is used twice, both to hold
        /// back clearing the reels and as the first part of the icon update delay.
        /// </summary>
        private const int JackpotStartAnimDelayDuration = 500;
        /// <summary>
        /// Extra wait added after the start delay, so jackpot icons update after 500 + 2200 = 2700
        /// units while the reels clear after 500.
        /// </summary>
        private const int JackpotRocksDestroyAnimDelayDuration = 2200;
        private readonly Slot213OverlayIconsAnimationController _iconsAnimationController;
        private readonly ILandingPositionsProvider _landingPositionsProvider;
        private readonly Slot213Config _slotConfig;
        private readonly Slot213StickyIconsProvider _stickyIconsProvider;
        private readonly Slot213TornadoActionProvider _tornadoActionProvider;
        /// <summary>
        /// Scene nodes matched by "multiplier_{0}"; their order is reshuffled on each multiplier
        /// win, and index i shows the value of the shuffled multiplier list at i.
        /// </summary>
        private List<AbstractNode> _multiplierAnimationList;
        /// <summary>
        /// Rock overlay positions still to be blown and deleted when the next request state begins;
        /// set by Run and by game recovery.
        /// </summary>
        private IList<int> _positionsToDelete;
        private readonly Random _random = new Random();
        /// <summary>
        /// Indices into the shuffled multiplier list of the items that did not win;
        /// HideMultiplierAnimation walks them in order.
        /// </summary>
        private List<int> _noWinIndexes = new List<int>();

        /// <summary>
        /// Grid indices (line * ReelsCount + reel) hidden when reel 0 stops and shown again on the
        /// next request.
        /// </summary>
        private IList<int> _iconsToHide;
        private IOverlayIconsController _iconsController;
        private ActionLauncher _actionLauncher;
        private IReelsConfig _reelsConfig;
        private AbstractNode _holder;
        private ControlNode _jackpotAnimComponent;
        private ControlNode _redSpellsObject;
        private ControlNode _blueSpellsObject;
        private ControlNode _redSpellAnimTopObject;
        private ControlNode _multiplierAnimation;
        /// <summary>
        /// Shared between the request, reel-stop, run and deletion handlers; it is replaced on
        /// every request, and all of them await whichever task is current.
        /// </summary>
        private Task<RocksOverlayAnimationIcons> _landingIconsCreateTask;
        private ReelEngine _reelEngine;
        private Slot125ActionActivatorProvider _actionActivatorProvider;

        private ISoundPlayerWrapper _tornadoSound;
        /// <summary>
        /// Next multiplier node to show; reset to 0 after each Run.
        /// </summary>
        private int _startAnimationCounter;
        /// <summary>
        /// Next losing multiplier node to hide; reset to 0 after each Run.
        /// </summary>
        private int _hideAnimationCounter;
        /// <summary>
        /// Shuffled index of the winning multiplier, used by the "win" filter.
        /// </summary>
        private int _winIndex;

        public Slot213AnimationComponent(
            Slot213OverlayIconsAnimationController iconsAnimationController,
            ILandingPositionsProvider landingPositionsProvider,
            Slot213StickyIconsProvider stickyIconsProvider,
            Slot213TornadoActionProvider tornadoActionProvider,
            Slot213Config slotConfig)
        {
            // Starts with an already completed task holding empty lists, so awaits made before the
            // first request finish at once with nothing to animate.
            _landingIconsCreateTask = GetFakeLandingIconsTask();
            _iconsAnimationController = iconsAnimationController;
            _landingPositionsProvider = landingPositionsProvider;
            _tornadoActionProvider = tornadoActionProvider;
            _slotConfig = slotConfig;
            _stickyIconsProvider = stickyIconsProvider;
        }


        public override void Initialize()
        {
            base.Initialize();

            // Explicit cast: an environment of another type throws InvalidCastException here.
            var multiEngineMachineEnvironment = (MultiEngineMachineEnvironment) MachineEnvironment;
            var iconsBuilder = new IconsBuilder(MachineEnvironment.ResourceFactory);
            _reelEngine = MachineEnvironment.ReelEngine;
            _reelsConfig = _reelEngine.ReelConfig;
            _iconsController = new Slot213OverlayIconsController(iconsBuilder, _landingPositionsProvider, _slotConfig);
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource);
            // Holder node that owns the overlay icons; every create and delete call on the icons
            // controller passes it.
            _holder = multiEngineMachineEnvironment.SlotScene.FindById<AbstractNode>("icons_additional_regular_holder");
            _jackpotAnimComponent = multiEngineMachineEnvironment.SlotScene.FindById<ControlNode>("jackpot_anim");
            _redSpellsObject = multiEngineMachineEnvironment.SlotScene.FindById<ControlNode>("red_spells");
            _blueSpellsObject = multiEngineMachineEnvironment.SlotScene.FindById<ControlNode>("blue_spells");
            _redSpellAnimTopObject = multiEngineMachineEnvironment.SlotScene.FindById<ControlNode>("red_spell_anim");
            _actionActivatorProvider = new Slot125ActionActivatorProvider(MachineEnvironment.Game.FramePulse);
            

            // Sound handles are pushed into the injected providers, so they must be set before any
            // landing, crack or lightning action runs.
            _iconsAnimationController.StoneLandingSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("icon_13_landing").GetSound();
            _iconsAnimationController.StoneSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("icon_crack_sound").GetSound();
            _tornadoSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("icon_16_sound").GetSound().ToSoundWrapper();
            _tornadoActionProvider.TornadoLightningSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("from_tornado_to_sky_sound").GetSound();
            _tornadoActionProvider.RocksLightningSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("red_strike_sound").GetSound();
            // Collects the multiplier slots; their count must equal the multiplier feature count,
            // or GetMultiplierAction plays nothing.
            _multiplierAnimationList =_blueSpellsObject.FindAllByPattern("multiplier_{0}").ToList();
            _multiplierAnimation = _blueSpellsObject.FindById<ControlNode>("multiplier_win_event");
            // The "multiplier_win_event" node's state machine drives the reveal: each "show" event
            // reveals the next slot, each "hide" event hides the next losing slot, and "win"
            // triggers the slot at _winIndex.
            _multiplierAnimation.EventFilters.Add(new EventFilterByEventName("show", ShowMultiplierAnimation));
            _multiplierAnimation.EventFilters.Add(new EventFilterByEventName("hide", HideMultiplierAnimation));
            _multiplierAnimation.EventFilters.Add(new EventFilterByEventName("win", () =>
            {
                _multiplierAnimationList[_winIndex].PostStateMachineEvent("win");
            }));
        }

        public override void Subscribe()
        {
            base.Subscribe();

            // Init restores rocks after recovery; the request handlers prepare the next spin and
            // clean up the previous one.
            GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered;
            GameStateMachine.MakeRequest.ParamedEntered += OnMaketRequestEntered;
            GameStateMachine.MakeRequest.Entering += OnMakeRequestOnEntering;
            MachineEnvironment.ReelEngine.ReelStoped += OnReelStopped;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();

            // GameStateMachine is checked for null before detaching its handlers; the reel engine
            // handler is detached either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMaketRequestEntered;
                GameStateMachine.MakeRequest.Entering -=  OnMakeRequestOnEntering;
            }

            MachineEnvironment.ReelEngine.ReelStoped -= OnReelStopped;
        }

        public override void Dispose()
        {
            // Stops running actions before deleting overlay items, so no action touches removed
            // nodes, then clears the sticky state.
            _actionLauncher?.Dispose();
            _iconsController?.DeleteAllItems(_holder);
            _stickyIconsProvider.Reset();
            base.Dispose();
        }
        
        public async void Run(Awaiter<bool> awaiter)
        {
            // AddRef keeps the runner waiting until Release, which is called only after all
            // animations finish.
            awaiter.AddRef();
            var animationModel = await _landingIconsCreateTask;
            // Free-spin mode is judged from the previous response having free spins.
            var isFreeSpin = PreviousResponse.FreeSpins.Count > 0;
            // Bonus means every grid cell holds an overlay icon, e.g. 5 reels × 3 lines needs 15
            // positions.
            var isBonus = _iconsController.PositionsCount == _reelsConfig.ReelCount * _reelsConfig.LineCount;
            // Feature activation needs free spins plus at least one rock icon in the current
            // response.
            var isFeatureActivationActive = isFreeSpin && 
                                       CurrentResponse.FindIcons(_slotConfig.Regular.RockIcon).Count > 0;

            var tornado = CurrentResponse.FindIcons(_slotConfig.Regular.RedTornadoIcon);
            var isRedSpellFeatureActive = tornado.Count > 0;
            
            var updateIconsAction = _iconsAnimationController.GetUpdateIconsAction(animationModel.UpdatedRockIcons);
            // The first action is either the jackpot flow (full grid) or the normal rock update.
            var actions = new List<AbstractIntervalAction> {isBonus ? GetJackpotFlowAction() : updateIconsAction};
            
            
            // Red-spell path: runs when a tornado landed, or in free spins with rocks when the
            // grid is not full.
            if (isRedSpellFeatureActive || (!isBonus && isFeatureActivationActive))
            {
                MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
                
                // Lightning targets every sticky position plus the tornado cell when there is one.
                var positions = _stickyIconsProvider.GetIconsPositionsStates();
                var currenTornado = tornado.FirstOrDefault();
                // Without a tornado, the tornado lightning starts from position (0, 0, 0).
                var currentPosition = currenTornado != null ? 
                    new PositionState(currenTornado.Reel, currenTornado.DrawableIndex, currenTornado.Line) : 
                    new PositionState(0,0,0);
                var tornadoLightningAction = _tornadoActionProvider.GetTornadoLightningAction(_redSpellsObject, currentPosition);
                if (currenTornado != null)
                {
                    positions.Add(currentPosition);
                }
                var rockLightningAction = _tornadoActionProvider.GetRocksLightningAction(positions, _redSpellsObject);

                var deleteAllAction = new FuncIntervalAction(DeleteAllItemsAndTornado);

                // The top spell animation plays only outside free spins.
                var showTopAnimationAction = isFreeSpin
                    ? new EmptyIntervalAction()
                    : _redSpellAnimTopObject.PostStateMachineEventAndWait("show");
                var startIconAnimationAction = currenTornado != null
                    ? GetStartIconAnimation(currenTornado)
                    : new EmptyIntervalAction();
                // The top animation and tornado icon animation run together, then tornado
                // lightning, rock lightning and finally removal of all overlays with icon swaps.
                var showTopIconAnimationAction = new ParallelInterval(showTopAnimationAction, startIconAnimationAction);

                actions.Add(new SequenceInterval(showTopIconAnimationAction,tornadoLightningAction, rockLightningAction, deleteAllAction));
            }

            var multipliers = SpinResponseFeatureExtensions.GetMultiplierFeature(CurrentResponse).ToList();
            // The multiplier reveal plays only when some item won with a value above 0.
            var value = multipliers.FirstOrDefault(i=> i.Won)?.MultiplierValue ?? 0;
            
            actions.Add(new SequenceInterval(value > 0 ? GetMultiplierAction(multipliers) : new EmptyIntervalAction()));
            await _actionLauncher.StartActionsAsync(actions);
            // After the red-spell path, DeleteAllItemsAndTornado has already removed every
            // overlay, so nothing is left for the next request to delete.
            _positionsToDelete = (isRedSpellFeatureActive || (!isBonus && isFeatureActivationActive)) ? new List<int>() : animationModel.RockPositionsToDelete;
            awaiter.Release();

            // Counters are reset only after the reveal has finished, ready for the next multiplier
            // win.
            _startAnimationCounter = 0;
            _hideAnimationCounter = 0;
            // The win event is sent after Release, carrying the win and free-spin amounts of the
            // current response.
            MachineEnvironment.EventAggregator.SendMessage(new Slot213WinEvent(CurrentResponse.WinAmount, CurrentResponse.FreeSpinsAmount));
            
            MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
        }

        private AbstractIntervalAction GetStartIconAnimation(IconIndex icon)
        {
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    // Gets the tornado entity stopped at the icon's reel and line, starts its
                    // "anim", then plays the tornado sound.
                    var redTornado = _reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                    _reelEngine.StartAnimation(redTornado, "anim");
                }), 
                new FuncIntervalAction(() =>
                {
                    _tornadoSound.Play();
                }));
        }

        private async void OnReelStopped(int reel)
        {
            // Only the first reel's stop starts the landing, so rocks land as soon as reel 0
            // stops, not after each reel.
            if (reel != 0)
            {
                return;
            }

            // Waits for the model built on request entry before hiding icons and starting the
            // landing action.
            var icons = await _landingIconsCreateTask;
            _iconsToHide = GetIconsToHide();
            _iconsController.HideIcons(_iconsToHide, true);

            var action = _iconsAnimationController.GetLandingIconsAction(icons.LandingRockIcons);
            _actionActivatorProvider.StartAction(action, null);
        }

        private IList<int> GetIconsToHide()
        {

            return CurrentResponse.FindIcons(_slotConfig.Regular.ScatterIconId, _slotConfig.Regular.RedTornadoIcon)
                .Select(
                    icon => (_slotConfig.ReelsCount * icon.Line) + icon.Reel)
                .ToList();
        }


        private AbstractIntervalAction GetMultiplierAction(List<MultiplierMessageItem> multiplerList)
        {
                // Gives up silently when the feature item count differs from the number of scene
                // slots.
                if (multiplerList.Count != _multiplierAnimationList.Count)
                {
                    return new EmptyIntervalAction();
                }
                // Both the values and the slot nodes are shuffled with random sort keys, so values
                // land on random slots.
                var mixedMultiplierList = multiplerList.OrderBy(i=> _random.Next()).ToList();
                ShuffleMultiplierAnimationList();
                _noWinIndexes.Clear();
                // Records the shuffled positions of losing items; when several items are won, the
                // last one found sets _winIndex.
                foreach (var multiplierMessageItem in mixedMultiplierList)
                {
                    if (!multiplierMessageItem.Won)
                    {
                        _noWinIndexes.Add(mixedMultiplierList.IndexOf(multiplierMessageItem));
                    }
                    else
                    {
                        _winIndex = mixedMultiplierList.IndexOf(multiplierMessageItem);
                    }
                }
                _multiplierAnimationList.ForEach((anim, i)=>
                {
                    // Writes each value as a label, e.g. 3 becomes "x3".
                    anim.FindById<AbstractTextRendererNode>("txt_multiplier").TextRenderer.Text = "x" + mixedMultiplierList[i].MultiplierValue.ToString();
                });
                // Posts "win" to the driver node and waits for its state machine; the show, hide
                // and win filters then act on the prepared lists.
                return _multiplierAnimation.PostStateMachineEventAndWait("win");

        }

        private void ShowMultiplierAnimation()
        {
            // Show events beyond the number of slots are ignored.
            if (_startAnimationCounter < 0 || _startAnimationCounter >= _multiplierAnimationList.Count)
            {
                return;
            }
            _multiplierAnimationList[_startAnimationCounter].PostStateMachineEvent("show");
            _startAnimationCounter++;
        }

        private void HideMultiplierAnimation()
        {
            // Hides only losing slots; any extra hide events are ignored.
            if (_hideAnimationCounter < 0 || _hideAnimationCounter >= _noWinIndexes.Count)
            {
                return;
            }
            _multiplierAnimationList[_noWinIndexes[_hideAnimationCounter]].PostStateMachineEvent("hide");
            _hideAnimationCounter++;
        }

        private void ShuffleMultiplierAnimationList()
        {
            _multiplierAnimationList = _multiplierAnimationList.OrderBy(i => _random.Next()).ToList();
        }

        private async void OnMakeRequestOnEntering()
        {
            // Nothing to do when no rocks are left from the previous spin.
            if (_positionsToDelete == null || _positionsToDelete.Count == 0)
            {
                return;
            }

            // First swaps rock icons on the reels to low icons, then removes the matching
            // overlays.
            ClearReelsFromRocks();

            // Positions are read before the models are deleted, for the event sent at the end.
            var iconsPositions = _iconsController.GetIconsVectorByPositions(_positionsToDelete);
            var result = await _landingIconsCreateTask;
            // The blow animation plays only when the model supplies icons to blow.
            if (result.IconsToBlow != null)
            {
                var iconsBlowAction = _iconsAnimationController.GetIconsToBlow(result.IconsToBlow);
                await _actionLauncher.StartActionsAsync(new List<AbstractIntervalAction> { iconsBlowAction });
            }
            _iconsController.DeleteModelsByPositions(_holder, _positionsToDelete); // need call twice, because SmootherStep and InverseSmootherStep remove icons after first time.
            _iconsController.DeleteModelsByPositions(_holder, _positionsToDelete);
            // Reports the vectors of the removed rocks once the overlays are gone.
            MachineEnvironment.EventAggregator.SendMessage(new RocksDeletedEvent(iconsPositions));
        }

        private AbstractIntervalAction GetJackpotFlowAction()
        {
            // Switches all overlay models to the jackpot rock icon before building their update
            // action.
            _iconsController.SetOverlayIconsModelState(_slotConfig.Regular.RockIconJackpot);
            var jackpotOverlayIconsModelsWithState = _iconsController.GetOverlayIconsModels();
            var updatedIconsActionJackpot = _iconsAnimationController.GetUpdateIconsAction(jackpotOverlayIconsModelsWithState);
            var jackpotAnimAction = _jackpotAnimComponent.PostStateMachineEventAndWait("anim");

            var jackpotIconsDeletedAction = new FuncIntervalAction(() =>
            {
                _iconsController.DeleteAllItems(_holder);
            });

            var jackpotClearReelsSequence = new SequenceInterval(
                new EmptyIntervalAction(JackpotStartAnimDelayDuration),
                new FuncIntervalAction(ClearReelsFromRocks));

            var jackpotStartAnimationDelay = new EmptyIntervalAction(JackpotStartAnimDelayDuration);
            var jackpotBeforeDestroyDuration = new EmptyIntervalAction(JackpotRocksDestroyAnimDelayDuration);

            var jackpotUpdateIconsSequence = new SequenceInterval(
                jackpotStartAnimationDelay,
                jackpotBeforeDestroyDuration,
                updatedIconsActionJackpot,
                jackpotIconsDeletedAction);

            // Three tracks run together: the scene jackpot animation, the jackpot icon update
            // followed by deleting all overlays after 2700, and clearing rocks from the reels
            // after 500.
            return new ParallelInterval(
                jackpotAnimAction,
                jackpotUpdateIconsSequence,
                jackpotClearReelsSequence);
        }

        private async void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // On game recovery, rebuilds the sticky rocks from the restored response and plays
            // them without the landing animation.
            _stickyIconsProvider.Update(current);
            
            var updatedIcons = await _iconsController.GetRocksOverlayAnimationModel(
                _stickyIconsProvider.StickyPositionStates,
                _reelsConfig,
                _holder,
                MachineEnvironment.CancellationTokenSource.Token);
            var action = _iconsAnimationController.GetRecoveryIconsAction(updatedIcons.LandingRockIcons);
            // Keeps the recovered deletion list so the first new request clears those rocks.
            _positionsToDelete = updatedIcons.RockPositionsToDelete;

            await _actionLauncher.StartActionAsync(action);
        }
        
        private void ClearReelsFromRocks()
        {
            // Replaces rock icons on the reels with the configured low icons.
            var args = new List<int> {_slotConfig.Regular.RockIcon};
            MachineEnvironment.EventAggregator.SendMessage(new SwapIconsEvent(args, _slotConfig.Regular.LowIcons));
        }
        
        private void DeleteAllItemsAndTornado()
        {
            _iconsController.DeleteAllItems(_holder);
            // Clears every overlay and turns tornado, rock, transparent and scatter-wild icons
            // into wilds.
            MachineEnvironment.EventAggregator.SendMessage(new SwapIconsEvent(
                new List<int>{_slotConfig.Regular.RedTornadoIcon, 
                _slotConfig.Regular.RockIcon, _slotConfig.Regular.TransparentIcon, _slotConfig.Regular.ScatterWildIcon},
                new List<int>{_slotConfig.Regular.WildIcon}));
        }

        private void OnMaketRequestEntered(SpinResponse current, SpinResponse previous)
        {
            // Without a response there is no state to prepare.
            if (current == null)
            {
                return;
            }

            var count = current.GetCountFeature().count;
            // With no previous response, prevCount equals count, so no bag-size event is sent.
            var prevCount = previous != null ? previous.GetCountFeature().count : count;

            if (count != prevCount)
            {
                MachineEnvironment.EventAggregator.SendMessage(new UpdateBagSizeEvent(count));
            }

            // Shows again the icons hidden when reel 0 stopped on the previous spin.
            _iconsController.HideIcons(_iconsToHide, false);
            
            _stickyIconsProvider.Update(CurrentResponse);

            // Removes overlays that are no longer sticky, then starts building the model that
            // reel-stop, Run and rock deletion will await.
            _iconsController.DeleteRemovedIcons(_holder, _stickyIconsProvider.StickyPositionStates);
                _landingIconsCreateTask = _iconsController.GetRocksOverlayAnimationModel(
                _stickyIconsProvider.StickyPositionStates,
                _reelsConfig,
                _holder,
                MachineEnvironment.CancellationTokenSource.Token);
        }

        private Task<RocksOverlayAnimationIcons> GetFakeLandingIconsTask()
        {
            // A completed model with empty lists and one null argument, so awaiting code finds
            // nothing to land, update or delete.
            return Task.FromResult(new RocksOverlayAnimationIcons(
                new List<OverlayIconModelWithState>(), 
                new List<OverlayIconModelWithState>(),
                null,
                new List<int>()));
        }
    }
}

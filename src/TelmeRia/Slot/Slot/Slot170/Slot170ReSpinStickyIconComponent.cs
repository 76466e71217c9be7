/*
 * Draws and animates the quick-hit icons that stay on the reels during respins, along with the
 * fast cash icons that land with them. Stuck positions go onto an icon layer under the animation
 * engine's holder node, and _stickedIcons records them so that repeated calls add only new ones.
 * AnimateAndStickyRespinIcons builds the work as interval actions for a stopped respin.
 * InitGameOnExited runs that work on the launcher when a game resumes mid-respin, and UnStickIcons
 * clears both the layer and the record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.RespinsSlot;
using static TelmeRia.Shared.Utils;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170ReSpinStickyIconComponent : MultiEngineStickyIconComponent
    {
        readonly IActivityReSpinDetector _activityReSpinDetector;

        /// <summary>
        /// This is assigned only in GetStateMachineInternal. Subscribe dereferences it without a
        /// check, so that override must run before Subscribe, while Unsubscribe accepts null.
        /// </summary>
        IRespinsStateMachine<SpinResponse> _stateMachine;
        /// <summary>
        /// Runs on the game's frame pulse. OnActiveChanged pauses it whenever the game scene goes
        /// inactive, and Deinitialize disposes it.
        /// </summary>
        ActionLauncher _stickIconsActionLauncher;
        /// <summary>
        /// Positions already drawn on the sticky layer. StickAndAnimateIcons uses it to filter out
        /// repeats, and only UnStickIcons empties it.
        /// </summary>
        readonly List<IconIndex> _stickedIcons = new List<IconIndex>();

        Slot170SoundHelper _slotSoundHelper;
        IReelsIconsObject _stickyIconsScene;

        public Slot170ReSpinStickyIconComponent(IActivityReSpinDetector activityReSpinDetector, params int[] staticEngineIndexes) : base(staticEngineIndexes)
        {
            _activityReSpinDetector = activityReSpinDetector;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Initialize()
        {
            base.Initialize();

            var rootNode = MachineEnvironment.SlotScene;

            // The holder name is a format template from the last engine's resource convention. It
            // is filled with engine index 5 to find the node that the sticky layer is added under.
            string containerNameTemplate = MultiEnviroment.MultiSlotParams.Params.Last().ResourceConvention.AnimIconHolderName;
            _stickyIconsScene = ReelsIconsFactory.CreateReelIcons(MachineEnvironment.Game);
            rootNode.BfSearch(string.Format(containerNameTemplate, Slot170Constants.AnimEngineIndex)).AddChild(_stickyIconsScene.GameComponent);
            _stickIconsActionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse);
            _slotSoundHelper = new Slot170SoundHelper(MachineEnvironment.SoundsScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stateMachine.InitGame.Exited += InitGameOnExited;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.InitGame.Exited -= InitGameOnExited;
            }

            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }

        public override void Deinitialize()
        {
            _stickIconsActionLauncher.Dispose();

            base.Deinitialize();
        }

        void OnActiveChanged(GameComponent pulser)
        {
            _stickIconsActionLauncher.Pause = !pulser.Active;
        }

        /// <summary>
        /// Restores stuck icons after a game loads. It is skipped when the loaded response has no
        /// respins or there is no spin result; otherwise the restored positions are stuck and
        /// animated through the launcher.
        /// </summary>
        protected async void InitGameOnExited()
        {
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount == 0 || SpinResult == null)
            {
                return;
            }

            var iconsToStick = SpinResult.FindRestoredIcons();
            await _stickIconsActionLauncher.StartActionAsync(StickAndAnimateIcons(iconsToStick));
        }

        AbstractIntervalAction StickAndAnimateIcons(List<IconIndex> iconsToStick)
        {
            // Except also drops duplicate entries within the list, by IconIndex equality, so each
            // position is drawn once.
            var newIconsToStick = iconsToStick?.Except(_stickedIcons).ToArray();

            // A null or empty list stops here, so AddRange below never receives null.
            if (newIconsToStick == null || !newIconsToStick.Any())
            {
                return new EmptyIntervalAction(0);
            }

            _stickedIcons.AddRange(newIconsToStick);

            return StickNewIcons(newIconsToStick);
        }

        AbstractIntervalAction StickNewIcons(IEnumerable<IconIndex> newIcons)
        {
            _stickyIconsScene.GameComponent.Active = true;
            _stickyIconsScene.GameComponent.Visible = true;

            var actions = new List<AbstractIntervalAction>();
            int animIconDuration = GetAnimIconDuration(Slot170Constants.QuickHitIconId, "anticipation");

            var reelEngine = MachineEnvironment.ReelEngine;
            var stickyIcon = reelEngine.IconModel.Icon(Slot170Constants.QuickHitIconId);
            // Each icon adds a draw-and-sound step and a wait of the anticipation length. All of
            // them run in parallel, so three icons still take a single anticipation length and
            // land together.
            foreach (var icon in newIcons)
            {
                actions.Add(new FuncIntervalAction(() =>
                {
                    _stickyIconsScene.DrawableIcons.Add(new IconsInfo
                    {
                        Icon = stickyIcon,
                        Id = Slot170Constants.QuickHitIconId,
                        Position = PositionInReels(icon.Reel, icon.Line)
                    });

                    _slotSoundHelper.PlaySound(ReSpinSoundType.QuickHitLanding);
                }, useEndOfFrame: true));

                actions.Add(new EmptyIntervalAction(animIconDuration));
            }

            // The event goes to the shared quick-hit icon model when this method builds the
            // action, not when the launcher later runs it. UnStickIcons posts "default" to reverse
            // it.
            stickyIcon.GetChildren().First().PostStateMachineEvent("anticipation");

            return new ParallelInterval(actions);
        }

        public AbstractIntervalAction AnimateAndStickyRespinIcons()
        {
            // The Stop state's current and previous responses go to the respin detector, which
            // decides whether this stop belongs to an active respin.
            var response = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;

            if (!_activityReSpinDetector.IsActive(response.ViewReels, response, previousResponse))
            {
                return new EmptyIntervalAction(0);
            }

            var iconsToStick = SpinResult.FindRestoredIcons();
            // Flattens the positions of every win line's icons into one array. These are animated
            // as fast cash landings in parallel with sticking the new quick-hit icons.
            var fastCashIcons = SpinResult.winLines.SelectMany(l => l.icons).ToArray();

            return new ParallelInterval(StartAnimationFastCashIcons(fastCashIcons), StickAndAnimateIcons(iconsToStick));
        }

        AbstractIntervalAction StartAnimationFastCashIcons(int[] fastCashIcons)
        {
            if (!fastCashIcons.Any())
            {
                return new EmptyIntervalAction(0);
            }

            var actions = new List<AbstractIntervalAction>();
            int animationDurationFastCash = GetAnimIconDuration(Slot170Constants.FastCashIds.First(), "anticipation");
            var groupedByLIne = fastCashIcons.GroupBy(i => i / MachineEnvironment.ReelConfig.ReelCount);

            foreach (var group in groupedByLIne)
            {
                int line = group.Key;
                var animEngine = GetAnimationEngine(line + 1);

                foreach (int position in group)
                {
                    int reel = position % MachineEnvironment.ReelConfig.ReelCount;
                    var icon = animEngine.GetForceStopedEntity(reel, 0);
                    actions.Add(new FuncIntervalAction(() =>
                    {
                        animEngine.StartAnimation(icon, "anticipation");
                        _slotSoundHelper.PlaySound(ReSpinSoundType.FastCashLanding);
                    }, useEndOfFrame: true));
                }
            }

            // A single wait of the first fast cash id's anticipation length keeps the parallel
            // group open while each icon animates.
            actions.Add(new EmptyIntervalAction(animationDurationFastCash));
            return new ParallelInterval(actions);
        }

        int GetAnimIconDuration(int iconIndex, string nameAction)
        {
            // Takes the named state from the icon's first child state machine and converts its
            // enter action's duration to an int. First throws if the icon has no children.
            var stickyIconStateMachine = MachineEnvironment.IconModel.Icon(iconIndex).GetChildren().First().GetStateMachine();
            var state = stickyIconStateMachine.FindStateById(nameAction);
            return (int)state.EnterAction.DurationInMilliseconds;
        }

        protected Vector2D PositionInReels(int reelIndex, int lineIndex)
        {
            var symbolSize = MachineEnvironment.ReelConfig.SymbolSize;
            return new Vector2D(symbolSize.X * reelIndex, symbolSize.Y * lineIndex);
        }

        public void UnStickIcons()
        {
            if (!_stickedIcons.Any())
            {
                return;
            }

            _stickyIconsScene.DrawableIcons.Clear();
            _stickyIconsScene.GameComponent.Visible = false;
            _stickyIconsScene.GameComponent.Active = false;

            var animEngine = GetAnimationEngine();
            // Resetting the quick-hit icon to "default" undoes the anticipation event that
            // StickNewIcons posted on the shared model.
            animEngine.IconModel.Icon(Slot170Constants.QuickHitIconId).GetChildren().FirstOrDefault().PostStateMachineEvent("default");
            animEngine.StopAllAnimations();
            animEngine.EntitiesEngine.RemoveAllStickyIconEntities();
            // Clearing the record lets the next StickAndAnimateIcons call stick every position
            // again.
            _stickedIcons.Clear();
        }

        /// <summary>
        /// Defaults to the animation engine at index 5. StartAnimationFastCashIcons passes line + 1
        /// instead.
        /// </summary>
        ReelEngine GetAnimationEngine(int index = Slot170Constants.AnimEngineIndex)
        {
            return MultiEnviroment.MultiReelEngines.ReelEngines[index];
        }
    }
}

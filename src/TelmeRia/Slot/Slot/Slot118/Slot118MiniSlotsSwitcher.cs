/*
 * Moves play between the main slot (engine 0, node slot_0) and five mini slots (engines 1 to 5,
 * nodes slot_1 to slot_5). SwitchMiniSlot hides the main slot, collapses the current mini slot if
 * there is one and expands the next one. HideLastMiniSlot collapses the current mini slot and
 * brings the main slot back. Each of them builds one action series, assigns it to ActionActivator,
 * which is created on the game's frame pulse, and starts it unless the machine token is cancelled.
 * Slot118MiniSlotAnimator loads the mini slot scene during expansion and disposes it at the end of
 * collapse.
 */
using System.Collections.ObjectModel;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using AnimatePropertyActions = Slots.Common.Utils.AnimatePropertyActions;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot118
{
    class Slot118MiniSlotsSwitcher : SlotComponent
    {
        /// <summary>
        /// Runs the current switch sequence, and each switch replaces its Action. Unload sets it to
        /// null, and only Initialize creates it again.
        /// </summary>
        public ActionActivator ActionActivator { get; private set; }
        public Slot118DynamicPaytableComponent MiniSlotPaytable { get; set; }
        
        public ReadOnlyCollection<ReelEngine> ReelsEngines { get; set; }

        /// <summary>
        /// Indexed by zone minus one: slot_1..slot_5 and mspoint0..mspoint4.
        /// </summary>
        private readonly GameComponent[] _miniSlotsGameComponent = new GameComponent[5];
        private readonly GameComponent[] _miniSlotIconsPoints = new GameComponent[5];

        private readonly IJackpotComponent _jpPanelComponent;
        private readonly Slot118MiniSlotAnimator _miniSlotAnimator;

        private CancellationTokenSource _cancellationTokenSource;
        
        private GameComponent _mainSlot;

        /// <summary>
        /// Named scene anchors that serve as start and end positions for the mini slot and paytable
        /// moves.
        /// </summary>
        private GameComponent _point00;
        private GameComponent _point20;
        private GameComponent _point30;
        private GameComponent _point03;
        private GameComponent _point33;
        
        private ReelEngine _mainSlotReelEngine;

        private GameComponent _slotScene;

        private const int ScaleMiniSlotDuration = 300;
        /// <summary>
        /// Adding this to a zone gives the mini slot's icon id on the main reels, so zone 1 gives
        /// 10. GetPosition subtracts 10 from that id to index the icon points, so zone 1 maps to
        /// mspoint0.
        /// </summary>
        private const int MiniSlotIconIdCorrection = 9;
        private const int AfterCollapsePauseDuration = 500;
        /// <summary>
        /// Scale of a collapsed mini slot: expansion animates from it up to 1, and collapse
        /// animates from 1 back down to it.
        /// </summary>
        private const float MinimizedMiniSlotScale = 0.31f;
        
        private ISoundPlayerWrapper _scaleSound;

        public Slot118MiniSlotsSwitcher(IJackpotComponent jpPanelComponent, Slot118MiniSlotAnimator miniSlotAnimator)
        {
            _jpPanelComponent = jpPanelComponent;
            _miniSlotAnimator = miniSlotAnimator;
        }

        public override void Initialize()
        {
            _slotScene = MachineEnvironment.SlotScene;
            // Uses the machine's token source, so switches stop being started once the machine
            // cancels.
            _cancellationTokenSource = MachineEnvironment.CancellationTokenSource;
            AbstractNode scaleSoundNode = ((AbstractNode)MachineEnvironment.SoundsScene).FindById("minislot_scale");
            _scaleSound = ((GameComponent)scaleSoundNode).GetSoundWrapper();
            for (var i = 0; i < 5; i++)
            {
                _miniSlotsGameComponent[i] = _slotScene.BfSearch($"slot_{i + 1}");
                _miniSlotsGameComponent[i].SetIsTouchable(false);
                _miniSlotIconsPoints[i] = _slotScene.BfSearch($"mspoint{i}");
            }

            _mainSlot = _slotScene.BfSearch("slot_0");

            ActionActivator = new ActionActivator(_slotScene.Game.FramePulse);

            _point00 = _slotScene.BfSearch("point00");
            _point20 = _slotScene.BfSearch("point20");
            _point30 = _slotScene.BfSearch("point30");
            _point03 = _slotScene.BfSearch("point03");
            _point33 = _slotScene.BfSearch("point33");

            // ReelsEngines and MiniSlotPaytable are read here, so both must be assigned before
            // Initialize.
            _mainSlotReelEngine = ReelsEngines[0];
            MiniSlotPaytable.Initialize(_slotScene, MachineEnvironment.BetManager);
        }

        /// <summary>
        /// There are three cases. From the main slot (zone 0), only the main engine is re-enabled.
        /// From a mini slot other than nextGameZone, that mini slot collapses, with the paytable
        /// heading to _point33 for zones 1 to 3 or to _point03 otherwise. When both zones are the
        /// same non-zero zone, nothing collapses. In every case the closing step activates only
        /// engine 0, makes the main slot active and touchable, and enables the jackpot panel.
        /// </summary>
        public void HideLastMiniSlot(int activeZone, int nextGameZone)
        {
            AbstractIntervalAction hideMiniSlotAction;
            
            if (activeZone == 0)
            {
                hideMiniSlotAction = new FuncIntervalAction(() => { _mainSlotReelEngine.Active = true; });
            }
            else if (activeZone != 0 && activeZone != nextGameZone)
            {
                var scaledMiniSlot = _miniSlotsGameComponent[activeZone - 1];
                
                var miniSlotFinalPosition = GetPosition(activeZone + MiniSlotIconIdCorrection);
                
                hideMiniSlotAction = activeZone <= 3 
                    ? GetMiniSlotCollapseAnimation(activeZone, scaledMiniSlot, miniSlotFinalPosition, _point33) 
                    : GetMiniSlotCollapseAnimation(activeZone, scaledMiniSlot, miniSlotFinalPosition, _point03);
            }
            else
            {
                hideMiniSlotAction = new EmptyIntervalAction(0);
            }

            ActionActivator.Action = new SeriesAction(
                hideMiniSlotAction,
                new FuncIntervalAction(() =>
                {
                    for (var i = 0; i < ReelsEngines.Count; i++)
                    {
                        ReelsEngines[i].Active = i == 0;
                    }

                    _mainSlot.PostStateMachineEventAndWait("show");
                    _mainSlot.Active = true;
                    _mainSlot.SetIsTouchable(true);
                    _jpPanelComponent.SetActive(true);
                }));

            // The action is assigned either way but is only started while the machine token is not
            // cancelled.
            if (!_cancellationTokenSource.IsCancellationRequested)
            {
                ActionActivator.Start();
            }
        }

        /// <summary>
        /// nextGameZone must be 1 to 5. Starting from the main slot or staying in the same zone
        /// sets the jackpot panel to its maximum instead of collapsing anything. The series hides
        /// the main slot, then collapses, then expands. That order disposes the old scene before
        /// the expansion loads the new one, and DisposeMiniSlot(gameZone) would throw if another
        /// zone's scene were loaded at that point.
        /// </summary>
        public void SwitchMiniSlot(int activeZone, int nextGameZone)
        {
            AbstractIntervalAction hideMiniSlotAction;

            if (activeZone == 0 || activeZone == nextGameZone)
            {
                hideMiniSlotAction = new FuncIntervalAction(() => { _jpPanelComponent.UpdateJackpotToMax(); });
            }
            else
            {
                var scaledMiniSlot = _miniSlotsGameComponent[activeZone - 1];
            
                var miniSlotFinalPosition = GetPosition(activeZone + MiniSlotIconIdCorrection);
                
                hideMiniSlotAction = activeZone <= 3
                    ? GetMiniSlotCollapseAnimation(activeZone, scaledMiniSlot, miniSlotFinalPosition, _point33)
                    : GetMiniSlotCollapseAnimation(activeZone, scaledMiniSlot, miniSlotFinalPosition, _point03);
            }

            // Zones 1 to 3 expand to _point00 with the paytable moving from _point33 to _point30.
            // Zones 4 and 5 expand to _point20 with the paytable moving from _point03 to _point00.
            var scaledMiniSlotByNextZone = _miniSlotsGameComponent[nextGameZone - 1];

            var newMiniSlotExpandAnimation = nextGameZone <= 3
                ? GetMiniSlotExpandAnimation(nextGameZone, scaledMiniSlotByNextZone, _point33, _point00, _point30)
                : GetMiniSlotExpandAnimation(nextGameZone, scaledMiniSlotByNextZone, _point03, _point20, _point00);
            
            ActionActivator.Action = new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    _mainSlot.PostStateMachineEventAndWait("hide");
                    _mainSlot.Active = false;
                    _mainSlot.SetIsTouchable(false);
                }),
                hideMiniSlotAction,
                newMiniSlotExpandAnimation
            );

            if (!_cancellationTokenSource.IsCancellationRequested)
            {
                ActionActivator.Start();
            }
        }

        /// <summary>
        /// X always comes from the zone's mspoint node. Y comes from the first child of the
        /// matching icon, converted from world space to slot-scene space, or from the point itself
        /// when that child is null. For example, zone 3 gives icon id 12 and point index 2.
        /// </summary>
        private Vector2D GetPosition(int miniSlotIconId)
        {
            var point = _miniSlotIconsPoints[miniSlotIconId - 10];
            var icon = _mainSlotReelEngine
                .IconModel
                .Icon(miniSlotIconId, false, 0)
                .GetChildren()[0];
            var y = icon != null ? _slotScene.CalculateWorldToLocal(icon.GetTransformModel().WorldTransform.Position).Y : point.GetTransformModel().Position.Y;
            return new Vector2D(point.GetTransformModel().Position.X, y);
        }

        /// <summary>
        /// The order matters. The panel blinks, then LoadMiniSlot creates the scene that the lambda
        /// in GetStartMiniSlotAnimation later uses. Next the mini slot is placed over its icon and
        /// the paytable is shown at the start point with jackpot value zone minus one. Both then
        /// move in parallel for 300 ms while the slot scales from 0.31 to 1. The main engine stays
        /// active during the move and is switched off only afterwards, before the start animation
        /// plays.
        /// </summary>
        private SeriesAction GetMiniSlotExpandAnimation(int gameZone, GameComponent scaledMiniSlot, GameComponent paytableStartPoint, 
            GameComponent miniSlotFinalPoint, GameComponent paytableFinalPoint)
        {
            var miniSlotMoveToFinalPosition = new MoveToObject(scaledMiniSlot, miniSlotFinalPoint)
            {
                DurationInMilliseconds = ScaleMiniSlotDuration
            }.WithInterpolateFunction(Vector2D.LinearInterpolation);

            var miniSlotScaleAction = new AnimatePropertyActions.ScaleAction(scaledMiniSlot, ScaleMiniSlotDuration, 
                new Vector2D(MinimizedMiniSlotScale, MinimizedMiniSlotScale), new Vector2D(1, 1));
            
            var paytableMoveToFinalPosition = new MoveToObject(MiniSlotPaytable.Paytable, paytableFinalPoint)
            {
                DurationInMilliseconds = ScaleMiniSlotDuration
            }.WithInterpolateFunction(Vector2D.LinearInterpolation);
            
            return new SeriesAction(
                _miniSlotAnimator.GetSingleMiniSlotOpeningAction(gameZone),
                new FuncIntervalAction(() =>
                {
                    _miniSlotAnimator.LoadMiniSlot(gameZone);
                }),
                new FuncIntervalAction(() =>
                    {
                        _scaleSound.Stop();
                        _scaleSound.Play();
                        // A mini slot's own engine index equals its zone number.
                        ReelsEngines[gameZone].Active = true;
                        _mainSlotReelEngine.Active = true;
                    
                        _mainSlot.SetIsTouchable(false);
                    
                        // Expansion starts from the icon position, the same point a collapse ends
                        // at.
                        scaledMiniSlot.GetTransformModel().Position = GetPosition(gameZone + MiniSlotIconIdCorrection);

                        MiniSlotPaytable.ShowPaytable(gameZone, _jpPanelComponent.GetJackpotValue(gameZone - 1), paytableStartPoint.GetTransformModel().Position);

                        scaledMiniSlot.PostStateMachineEvent("show");
                        scaledMiniSlot.Active = true;
                    }
                ),
                new ParallelInterval(
                    paytableMoveToFinalPosition,
                    miniSlotMoveToFinalPosition,
                    miniSlotScaleAction),
                new FuncIntervalAction(() => { _mainSlotReelEngine.Active = false; }),
                _miniSlotAnimator.GetStartMiniSlotAnimation(gameZone)
            );
        }

        /// <summary>
        /// Reverses the expansion. The main engine is turned back on first, then the mini slot
        /// shrinks to 0.31 while moving to its icon position and the paytable moves to the given
        /// point. The paytable is then hidden and the mini slot and its engine are deactivated.
        /// After a 500 ms pause the zone's top panel is reset and its person logo lit, and the
        /// scene is disposed with the zone's index.
        /// </summary>
        private SeriesAction GetMiniSlotCollapseAnimation(int gameZone, GameComponent scaledMiniSlot,
            Vector2D miniSlotFinalPosition, GameComponent paytableFinalPoint)
        {
            var miniSlotMoveToFinalPosition = new AnimatePropertyActions.MoveToPositionAction(scaledMiniSlot,
                miniSlotFinalPosition,
                ScaleMiniSlotDuration).WithInterpolateFunction(Vector2D.LinearInterpolation);

            var miniSlotScaleAction = new AnimatePropertyActions.ScaleAction(scaledMiniSlot, ScaleMiniSlotDuration,
                new Vector2D(1, 1), new Vector2D(MinimizedMiniSlotScale, MinimizedMiniSlotScale));
            
            var paytableMoveToFinalPosition = new MoveToObject(MiniSlotPaytable.Paytable, paytableFinalPoint)
            {
                DurationInMilliseconds = ScaleMiniSlotDuration
            }.WithInterpolateFunction(Vector2D.LinearInterpolation);
            
            return new SeriesAction(
                new FuncIntervalAction(() =>
                {
                    _mainSlotReelEngine.Active = true;
                    _scaleSound.Stop();
                    _scaleSound.Play();
                }),
                new ParallelInterval(
                    paytableMoveToFinalPosition,
                    miniSlotMoveToFinalPosition,
                    miniSlotScaleAction),
                new FuncIntervalAction(() =>
                {
                    MiniSlotPaytable.HidePaytable();
                    scaledMiniSlot.PostStateMachineEvent("default");
                    scaledMiniSlot.SetIsTouchable(false);
                    scaledMiniSlot.Active = false;
                    ReelsEngines[gameZone].Active = false;
                }),
                new EmptyIntervalAction(AfterCollapsePauseDuration),
                _miniSlotAnimator.GetSingleMiniSlotClosedAction(gameZone),
                new FuncIntervalAction(() => _miniSlotAnimator.DisposeMiniSlot(gameZone))
            );
        }
        
        /// <summary>
        /// Ends the running action, if there is one, and drops the activator. Calling this again
        /// returns at once.
        /// </summary>
        public void Unload()
        {
            if (ActionActivator == null)
            {
                return;
            }
            
            ActionActivator.Action?.End();
            ActionActivator = null;
        }
    }
}

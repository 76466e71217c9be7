/*
 * Builds the timed actions that drive the free-spins progressive visuals on a multi-engine reel
 * set. It swaps a stopped icon for a substitute icon, flies a coin node from a reel cell to a
 * target, and plays named animations on the "dimmed_top_slot" node to open the locked slot areas.
 * Callers run the returned interval actions themselves. Coin flights report their start and end
 * through two events, so listeners can react without polling.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.MultiEngine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Common;

namespace TelmeRia.Slot.Slot.Slot119.FreeSpins
{
    internal class Slot119AnimationActionsProvider
    {
        protected readonly MultiReelEngines MultiReelEngines;
        /// <summary>
        /// Node looked up once by id; its "anim_1", "anim_2", "show_2" and "anim_3" animations are
        /// the slot-opening steps returned below.
        /// </summary>
        private readonly ControlNode _fsDarkening;
        /// <summary>
        /// Icon id written into a cell by GetSubstituteAction; the base progressive component
        /// passes its fake progressive icon id here.
        /// </summary>
        private readonly int _substituteIconId;

        public event Action<ControlNode, Slot119FlyTarget> OnCoinFlyStarted;
        public event Action<ControlNode, Slot119FlyTarget> OnCoinFlyEnded;
        
        public Slot119AnimationActionsProvider(GameComponent scene, MultiReelEngines multiReelEngines, int substituteIconId)
        {
            MultiReelEngines = multiReelEngines;
            _substituteIconId = substituteIconId;
            _fsDarkening = scene.FindById<ControlNode>("dimmed_top_slot");
        }

        /// <summary>
        /// Sequence: swap the icon at once, wait through an empty interval of 100, then clear every
        /// entity carrying the substitute marker, so the swap is visible before cleanup.
        /// </summary>
        public AbstractIntervalAction GetSubstituteAction(int reelEngineIndex, IconIndex icon)
        {
            var engine = MultiReelEngines.ReelEngines[reelEngineIndex];
            // Read when the action is built, not when it runs, so the substitution uses the icon
            // that was stopped at build time.
            var drawId = engine.GetStopedIconIndex(icon.Reel, icon.Line);
            var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            var substituteAction = new FuncIntervalAction(() =>
            {
                engine.SubstituteEntity(icon.Reel, icon.Line, drawId, _substituteIconId);
                // Also rewrites the stopped entity's drawable component so it draws the
                // substitute; the null-conditional skips cells with no stopped entity.
                engine.GetStopedEntity(icon.Reel, icon.Line)?.Set(drawableIndex, _substituteIconId);
            }, true);
            
            return new SequenceInterval(
                substituteAction,
                new EmptyIntervalAction(100),
                new FuncIntervalAction(() =>
                {
                    engine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
                }, true));
        }

        public virtual AbstractIntervalAction GetFlyingObjectsAnimation(
            int reelEngineIndex, 
            ControlNode flyingObj, 
            Slot119FlyTarget target, 
            IconIndex icon,
            Vector2D holderPosition)
        {
            var id = MultiReelEngines.ReelEngines[reelEngineIndex];
            var symbolPos = id.ReelConfig.SymbolSize;
            var duration = flyingObj.GetAnimation("fly").DurationInMilliseconds;
            flyingObj.TransformModel.Position = holderPosition + new Vector2D(symbolPos.X * icon.Reel, symbolPos.Y * icon.Line);
            // Kept hidden until the move begins, so a queued action doesn't show a parked coin.
            flyingObj.Hidden = true;

            var moveToObject = new MoveToObjectV3(flyingObj, target.FlyObjectTarget);
            moveToObject.DurationInMilliseconds = duration;
            var action = moveToObject.WithInterpolateFunction(Vector2D.LinearInterpolation);

            action.Beginning += () =>
            {
                flyingObj.Hidden = false;
                // Posting "default" before "fly" resets the state machine, so a reused coin
                // restarts its fly clip.
                flyingObj.PostStateMachineEvent("default");
                flyingObj.PostStateMachineEvent("fly");
                
                CoinFlyStarted(flyingObj, target);
            };

            action.Done += () =>
            {
                flyingObj.Hidden = true;

                // On arrival the target slot is stepped through "hole" into "hole_with_coins" to
                // show it as filled; targets without a slot node only raise the event.
                if (target.CoinsSlot != null)
                {
                    target.CoinsSlot.PostStateMachineEvent("hole");
                    target.CoinsSlot.PostStateMachineEvent("hole_with_coins");
                }

                CoinFlyEnded(flyingObj, target);
            };

            return action;
        }
        
        /// <summary>
        /// Plays "anim_1" and then "anim_2" in sequence; the state argument is not read here.
        /// </summary>
        public virtual AbstractIntervalAction GetOpenFirstSlotAnimation(ProgressiveState state)
        {
            var from935To367 = _fsDarkening.GetAnimation("anim_1");
            var from403To1403 = _fsDarkening.GetAnimation("anim_2");
            return new SequenceInterval(from935To367, from403To1403);
        }

        public AbstractIntervalAction GetEnableSecondSlotAnimation()
        {
            return _fsDarkening.GetAnimation("show_2");
        }

        public virtual AbstractIntervalAction GetOpenSecondSlotAnimation(ProgressiveState state)
        {
            return _fsDarkening.GetAnimation("anim_3");
        }

        /// <summary>
        /// Protected raisers let subclasses that override the animation builders still fire the
        /// same events.
        /// </summary>
        protected void CoinFlyStarted(ControlNode flyingObj, Slot119FlyTarget target)
        {
            OnCoinFlyStarted?.Invoke(flyingObj, target);
        }
        
        protected void CoinFlyEnded(ControlNode flyingObj, Slot119FlyTarget target)
        {
            OnCoinFlyEnded?.Invoke(flyingObj, target);
        }
    }
}

/*
 * Plays an expanding-wild effect on reel 2 of the first reel engine once that reel stops, briefly
 * swapping its cells that are not 22 to 22. OnReelStopped builds an action from the Stop state's
 * current view reels and hands it to a shared ActionActivator, which pauses and resumes with the
 * game scene's active flag. Run lets a runner hold an awaiter until that action is done. When the
 * MakeRequest state is exited, any substitute entities are removed and every entity is made
 * visible again.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Graphics.SpriteGraphics;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.Animations;
using ReelsEngine.Animations.AnimationEntities.Visitors;
using ReelsEngine.Animations.AnimationGenerators.ForceStopGenerator;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;


namespace TelmeRia.Slot.Slot.Slot147
{
    internal class Slot147ExpandedWildComponent : SlotComponent, IRunnerComponent
    {
        /// <summary>
        /// Describes where 22 sits in rows 0 to 2 of reel 2: Top for a run starting at row 0,
        /// Bottom for a run ending at row 2, and Completed for all three rows.
        /// </summary>
        private enum ExpandType
        {
            None,
            Top,
            Bottom,
            Completed
        }
        
        
        private ReelEngine _reelEngine;
        private ActionActivator _actionActivator;
        private GameComponent _expandedWildObject;
        private Index _drawableIndex;
        
        public override void Initialize()
        {
            base.Initialize();

            // The environment is cast with 'as' and then used at once, so this component needs a
            // multi-engine environment, and only engine 0 is ever used.
            var multiMachineEnvironment = MachineEnvironment as TelmeRia.Shared.Slot.MultiEngine.MultiEngineMachineEnvironment;
            _reelEngine = multiMachineEnvironment.MultiReelEngines.ReelEngines[0];
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            _expandedWildObject = MachineEnvironment.SlotScene.FindById("expanding_icon_feature");
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            // Every reel stop reaches OnReelStopped, which keeps only reel 2 itself.
            _reelEngine.ReelStoped += OnReelStopped;
            // Leaving MakeRequest is the point where leftover substitutes are cleared and all
            // entities are shown again.
            GameStateMachine.MakeRequest.Exited += ShowAllEntities;

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }
        

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.Exited -= ShowAllEntities;
            }

            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            _reelEngine.ReelStoped -= OnReelStopped;
            base.Unsubscribe();
        }

        private void OnReelStopped(int reel)
        {
            if (reel != 2)
            {
                return;
            }
            
            // The view reels come from the Stop state's current response, so that response must
            // already be set when reel 2 stops.
            var action = CreateAnimationActions(GameStateMachine.Stop.CurrentResponse.ViewReels);
            
            // Stopping first ends any action still running before the new one is assigned and
            // started.
            _actionActivator.Stop();
            _actionActivator.Action = action;
            _actionActivator.Start();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Pausing follows the game scene, so the running action freezes while the scene is
            // inactive and continues when it becomes active again.
            _actionActivator.Pause = !pulser.Active;
        }
        

        private void ShowAllEntities()
        {
            // Removes every entity that matches the substitute marker, then makes every entity in
            // the engine visible.
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);

            foreach (var item in _reelEngine.EntitiesEngine.GetAllEntities().Array)
            {
                _reelEngine.SetVisible(item, true);
            }
        }
        
        private AbstractIntervalAction GetSubstituteAction(IconIndex icon)
        {
            // The stopped icon index is read when the action is built, not later when Substitute
            // runs inside the sequence.
            var drawId = _reelEngine.GetStopedIconIndex(icon.Reel, icon.Line);

            void Substitute()
            {
                _reelEngine.SubstituteEntity(icon.Reel, icon.Line, drawId, icon.DrawableIndex);

                var entity = _reelEngine.GetForceStopedEntity(icon.Reel, icon.Line);
                entity?.Set(_drawableIndex, icon.DrawableIndex);
            }

            void RemoveSubtitutions()
            {
                // The filter removes every substitute entity, not only the one made here. All
                // substitute sequences for the column start together in parallel and take the same
                // time, so each call clears the whole set.
                _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            }
            
            // The sequence substitutes, holds for 100 ms, then removes, so the swapped cell is
            // shown only for that window.
            return new SequenceInterval(
                new FuncIntervalAction(Substitute, true),
                new EmptyIntervalAction(0f) {DurationInMilliseconds = 100f},
                new FuncIntervalAction(RemoveSubtitutions, true));
        }

        private ExpandType GetExpandedType(List<int> reel)
        {
            // Only rows 0 to 2 are read, so the column needs at least three entries. For example,
            // [22,22,22] gives Completed, [22,5,7] or [22,22,7] gives Top, and [5,7,22] or
            // [5,22,22] gives Bottom. [22,5,22] and [5,22,7] match no branch and give None.
            if (reel[0] == 22 && reel[1] == 22 && reel[2] == 22)
            {
                return ExpandType.Completed;
            };
            
            if (reel[0] == 22 && reel[1] != 22 && reel[2] != 22)
            {
                return ExpandType.Top;
            };
            
            if (reel[0] == 22 && reel[1] == 22 && reel[2] != 22)
            {
                return ExpandType.Top;
            };
            
            if (reel[0] != 22 && reel[1] != 22 && reel[2] == 22)
            {
                return ExpandType.Bottom;
            };
            
            if (reel[0] != 22 && reel[1] == 22 && reel[2] == 22)
            {
                return ExpandType.Bottom;
            };

            return ExpandType.None;
        }
        
        private AbstractIntervalAction CreateAnimationActions(List<List<int>> viewReels)
        {
            var reel = viewReels[2];
            var expandedType = GetExpandedType(reel);
            
            // None returns a zero-length action, so OnReelStopped still restarts the activator but
            // nothing plays.
            if (expandedType == ExpandType.None)
            {
                return new EmptyIntervalAction(0f);
            }

            var reelActions = new List<AbstractIntervalAction>();
            var substituteActions = new List<AbstractIntervalAction>();
            AbstractIntervalAction animationWobble = null;

            switch (expandedType)
            {
                case ExpandType.Top:
                    animationWobble = _expandedWildObject.GetAnimation("top");
                    break;
                case ExpandType.Bottom:
                    animationWobble = _expandedWildObject.GetAnimation("bottom");
                    break;
                // Completed reaches this branch and plays the 'anim' clip.
                default:
                    animationWobble = _expandedWildObject.GetAnimation("anim");
                    break;
            }

            // Each row that is not 22 gets its own substitute sequence, built for reel 2, row i
            // and 22. For Completed no row qualifies, so the list stays empty.
            for (var i = 0; i < reel.Count; i++)
            {
                if (reel[i] != 22)
                {
                    var icon = new IconIndex(2, i, 22, true);
                    substituteActions.Add(GetSubstituteAction(icon));
                }
            }

            var pAction = new ParallelInterval(substituteActions);
            // Substitutes start halfway through the wobble. With an 800 ms wobble they fire at 400
            // ms and are removed about 100 ms later.
            var seq = new SequenceInterval(new DelayAction(animationWobble.DurationInMilliseconds/2f), pAction);
            
            reelActions.Add(animationWobble);
            reelActions.Add(_expandedWildObject.GetAnimation("default"));
            
            // The delayed substitutes run side by side with the wobble, which is followed by the
            // 'default' clip.
            return new ParallelInterval(seq, new SequenceInterval(reelActions));
        }
        
        public void Run(Awaiter<bool> awaiter)
        {
            // With no started action there is nothing to wait for, so the awaiter is left
            // untouched.
            if (!_actionActivator.Started)
            {
                return;
            }
            
            // The reference added here is released only when the captured action's Done fires.
            awaiter.AddRef();
            
            // The action is captured now, so a later replacement on the activator does not change
            // which Done this waits for.
            var currentAction = _actionActivator.Action;
            void CurrentActionDone()
            {
                awaiter.Release();
            }

            // The one-shot subscription releases the awaiter a single time.
            EventUtils.SubscribeFireOnceEvent(
                a => currentAction.Done += a,
                a => currentAction.Done -= a,
                CurrentActionDone);
        }
    }
}

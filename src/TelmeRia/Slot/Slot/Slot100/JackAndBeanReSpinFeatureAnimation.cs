/*
 * Builds the timed actions for the beanstalk respin feature: showing the respin info over a
 * dimming overlay, flying bean nodes from a trigger icon to target cells, placing and animating
 * sticky wild entities, and restoring background sound. ApplyWilds shifts sticky drawable ids up
 * by RespinStaticOffset and paints the stopped icons beneath with RespinAnimId. ClearWilds writes
 * the shifted ids back minus that offset and unregisters the stickies, so it expects ApplyWilds to
 * have run first. Most methods return actions whose work happens only when the action plan runs
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Ext.Scene;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Tools;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using ControlNode = Monosyne.Scene.V3.ControlNode;
using GameComponent = Monosyne.Components.GameComponent;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanReSpinFeatureAnimation
    {
        /// <summary>
        /// Beans wait FlyDelay ms after the trigger icon starts animating, then fly for FlyDuration
        /// ms. BeansAnimation subtracts both from the icon's animation length.
        /// </summary>
        private const int FlyDelay = 800;
        private const int FlyDuration = 1000;

        private readonly FadeWidgetNode _fade;
        private readonly ControlNode[] _beans;
        private readonly ControlNode _info;
        private readonly ControlNode _growing;
        private readonly ControlNode _fsBg;
        private readonly JackAndBeanSlotParams _parameters;
        
        public JackAndBeanReSpinFeatureAnimation(GameComponent scene, JackAndBeanSlotParams parameters)
        {
            _parameters = parameters;
            _fsBg = scene.BfSearch<ControlNode>("fs_bg");
            _growing = scene.FindById<ControlNode>("growing_feature_sound");
            // GetFlyAnimation pairs bean i with target icon i, so there must be at least as many
            // beans as target icons.
            _beans = scene.FindAllByPattern<ControlNode>("bean_{0}").ToArray();
            _info = scene.FindById<ControlNode>("wild_respins");
            // The overlay is drawn just beneath the info node and stays hidden until
            // ShowReSpinInfo. It is scaled by the inverse of the scene's scale.
            _fade = new FadeWidgetNode(_info.Game, 0.75f)
            {
                DrawOrder = _info.DrawOrder - 1,
                Visible = false,
                TransformModel =
                {
                    Scale = Vector2D.One / scene.GetTransformModel().Scale,
                },
            };

            _info.Parent.AddChild(_fade);
        }

        /// <summary>
        /// Creates sticky wild entities at the given cells when the action runs, without starting
        /// any animation.
        /// </summary>
        public AbstractIntervalAction RecoveryWilds(List<IconIndex> icons, ReelEngine reelEngine) =>
            new FuncIntervalAction(() =>
            {
                foreach (var icon in icons)
                    reelEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, icon.DrawableIndex);
            });

        public AbstractIntervalAction BeansAnimation(IconIndex icon, List<IconIndex> icons, ReelEngine reelEngine)
        {
            // These lookups run when the action is built, not when it runs, so the stopped entity
            // and sound are the ones present at build time.
            var drawIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var stoppedEntity = reelEngine.GetStopedEntity(icon.Reel, icon.Line);
            var sound = reelEngine.IconModel.GetIconSound(icon.DrawableIndex);
            // The wait after the beans land is the icon animation length minus the delay, the
            // flight and 1 ms: a 3000 ms animation leaves 3000 - 800 - 1000 - 1 = 1199 ms.
            var animDuration = reelEngine.IconModel.Icon(icon.DrawableIndex).GetActions()[string.Empty].DurationInMilliseconds - FlyDelay - FlyDuration - 1;
            
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    if (stoppedEntity != null)
                    {
                        // The handler is called for every stopped animation but acts only on this
                        // entity. It swaps in RespinEmptyWildId and unsubscribes itself, so it
                        // runs once.
                        void OnAnimationStopped(Entity entity)
                        {
                            if (ReferenceEquals(entity, stoppedEntity))
                            {
                                stoppedEntity.Set(drawIdx, _parameters.RespinEmptyWildId);
                                reelEngine.AnimationStopped -= OnAnimationStopped;
                            }
                        }
                        reelEngine.AnimationStopped += OnAnimationStopped;
                        reelEngine.StartAnimation(stoppedEntity);
                    }
                    
                    sound?.Play();
                }),
                new EmptyIntervalAction(FlyDelay),
                new ParallelInterval(GetFlyAnimation(icon, icons, reelEngine, FlyDuration).ToList()),
                new FuncIntervalAction(() =>
                {
                    // Once the beans land they return to their default state, and each target cell
                    // gets a sticky wild that starts animating. Cells where
                    // CreateStickyWildIconEntity returns null get no animation.
                    foreach (var bean in _beans)
                        bean.PostStateMachineEvent("default");
                    
                    foreach (var icn in icons)
                    {
                        var entity = reelEngine.CreateStickyWildIconEntity(icn.Reel, icn.Line, icn.DrawableIndex);
                        if (entity != null)
                            reelEngine.StartAnimation(entity);
                    }
                }),
                new EmptyIntervalAction(animDuration),
                new FuncIntervalAction(() =>
                {
                    // The stopped entity and the sound may both be null, so each stop is guarded.
                    if (stoppedEntity != null)
                        reelEngine.StopAnimation(stoppedEntity);
                    
                    sound?.Stop();
                }));
        }

        private IEnumerable<AbstractIntervalAction> GetFlyAnimation(IconIndex icon, List<IconIndex> icons, ReelEngine reelEngine, int duration)
        {
            // Yields two actions per target. The caller runs them all in one ParallelInterval, so
            // every bean is shown and starts moving at once.
            for (var i = 0; i < icons.Count; i++)
            {
                var p0 = reelEngine.GetIconMiddlePosition(icon);
                var p2 = reelEngine.GetIconMiddlePosition(icons[i]);
                // The control point is halfway between the endpoints horizontally and at y = 0
                // whatever their heights, so each path bends toward that line.
                var p1 = new Vector2D(0.5f * (p0.X + p2.X), 0f);
                var bean = _beans[i];
                
                yield return new FuncIntervalAction(() => bean.PostStateMachineEvent("show"));
                yield return new QuadraticBezierMoveActionV3(bean, duration, p0, p1, p2);
            }
        }

        /// <summary>
        /// Dims behind the info node, waits for its show state to finish, then removes the dimming.
        /// </summary>
        public AbstractIntervalAction ShowReSpinInfo() => new SequenceInterval(
            new FuncIntervalAction(() => _fade.Visible = true),
            _info.PostStateMachineEventAndWait("show"),
            new FuncIntervalAction(() => _fade.Visible = false));

        public AbstractIntervalAction RestoreBgSound(GameEnvironment gameEnvironment, bool isRegular)
        {
            // Regular spins resume the looping start-spin sound. Otherwise the free-spin
            // background node is switched to its show state.
            if (isRegular)
                return ActionPlans.Sounds.PlayLooping(gameEnvironment.RegularSpinSoundModel.GetStartSpinSound());
            
            return new FuncIntervalAction(() => _fsBg.PostStateMachineEvent("show"));
        }
        
        public AbstractIntervalAction BeanstalkAnimation(List<IconIndex> icons, ReelEngine reelEngine) => new FuncIntervalAction(() =>
        {
            var drawIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            foreach (var icon in icons)
            {
                // Reuses a sticky entity already at this cell and only changes its drawable id. A
                // new sticky wild is created only where none exists.
                var entity = reelEngine.GetStickyIconEntity(icon.Reel, icon.Line);
                if (entity != null)
                    entity.Set(drawIdx, icon.DrawableIndex);
                else
                    entity = reelEngine.CreateStickyWildIconEntity(icon.Reel, icon.Line, icon.DrawableIndex);
                    
                if (entity != null)
                    reelEngine.StartAnimation(entity);
                    
                // Stop followed by play restarts the growing sound, once for each icon in the
                // list.
                _growing.PostStateMachineEvent("stop");
                _growing.PostStateMachineEvent("play");
            }
        });
            
        public AbstractIntervalAction ApplyWilds(ReelEngine reelEngine) => new FuncIntervalAction(() =>
        {
            reelEngine.StopAllAnimations();
            var drawIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var reelIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var lineIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            
            // Each sticky's stopped icon underneath gets RespinAnimId, and the sticky moves to its
            // offset id: drawable 20 with an offset of 10 becomes 30.
            foreach (var entity in reelEngine.EntitiesEngine.GetStickyEntities().Array)
            {
                var drawIndex = entity.Get<int>(drawIdx);
                var reel = entity.Get<int>(reelIdx);
                var line = entity.Get<int>(lineIdx);
                reelEngine.GetStopedEntity(reel, line)?.Set(drawIdx, _parameters.RespinAnimId);
                entity.Set(drawIdx, drawIndex + _parameters.RespinStaticOffset);
            }

            _growing.PostStateMachineEvent("stop");
        });

        /// <summary>
        /// Runs immediately rather than as an action. Each sticky's id minus RespinStaticOffset is
        /// written onto the stopped icon beneath, so after ApplyWilds it gets 30 - 10 = 20; the
        /// sticky is then unregistered.
        /// </summary>
        public void ClearWilds(ReelEngine reelEngine)
        {
            var drawIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var reelIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var lineIdx = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            
            foreach (var entity in reelEngine.EntitiesEngine.GetStickyEntities().Array)
            {
                var drawIndex = entity.Get<int>(drawIdx);
                var reel = entity.Get<int>(reelIdx);
                var line = entity.Get<int>(lineIdx);
                reelEngine.GetStopedEntity(reel, line)?.Set(drawIdx, drawIndex - _parameters.RespinStaticOffset);
                entity.Unregister();
            }
        }
    }
}

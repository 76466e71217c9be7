/*
 * Plays the substitute-wild transformation on slot 134 reels as a runner step. Run finds the
 * activated icons. If there are any, it holds the awaiter while an action sequence runs. Each
 * icon's action animates it, plays its sound and waits for the animation. It then swaps the icon
 * for its substitute, stops animations on marked entities and writes the new drawable id. All
 * icons run in parallel, then the substitute-marker entities are removed. The action launcher
 * pauses while the game scene is inactive.
 */
namespace TelmeRia.Slot.Slot.Slot134.SubstituteWild
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
    using TelmeRia.Slot.Actions.Sounds;
    using TelmeRia.Slot.Components;

    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Components;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using Index = Monosyne.Entities.Index;

    using ReelsEngine.Components;
    using ReelsEngine.V2ToV3Migration;

    using Slots.Common.Utils;

    internal class Slot134SubstituteWildComponent : SubstituteWildComponent, IRunnerComponent
    {
        protected Index _drawableIndex;
        protected ReelEngine _reelEngine;

        private readonly IIconsFinder _iconFinder;
        protected readonly ISubstituteIconsHolder _substituteIcons;

        private ActionLauncher _actionLauncher;

        public Slot134SubstituteWildComponent(IIconsFinder iconFinder, ISubstituteIconsHolder substituteIcons)
        {
            _iconFinder = iconFinder;
            _substituteIcons = substituteIcons;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Caches the drawable-index component, the reel engine and a launcher driven by the
            // game's frame pulse; all of these are used later by the actions.
            _drawableIndex = _engine.GetComponentIndex(ComponentNames.DrawableIndex);
            _reelEngine = MachineEnvironment.ReelEngine;
            _actionLauncher = new ActionLauncher(MachineEnvironment.GameScene.Game.FramePulse);
            _iconFinder.Initialize(MachineEnvironment);

            MachineEnvironment.GameScene.ActiveChanged += GameSceneActiveChanged;
        }

        private void GameSceneActiveChanged(GameComponent obj)
        {
            // Pausing applies only once the launcher has started, and follows the scene's Active
            // flag.
            if (_actionLauncher != null && _actionLauncher.Started)
            {
                _actionLauncher.Pause = !obj.Active;
            }
        }

        public override void Deinitialize()
        {
            // Detaches the scene handler before disposing the launcher, so no pause request
            // reaches a disposed launcher.
            MachineEnvironment.GameScene.ActiveChanged -= GameSceneActiveChanged;
            _actionLauncher?.Dispose();

            base.Deinitialize();
        }

        public virtual void Run(Awaiter<bool> awaiter)
        {
            var icons = _iconFinder.FindIcons(_substituteIcons.ActivatedIcons);
            // With no icons the awaiter is never referenced, so the runner does not wait on this
            // component.
            if (icons.Count == 0 )
            {
                return;
            }

            // Each AddRef is matched by the Release in ProcessItems, which comes after the actions
            // complete.
            awaiter.AddRef();

            ProcessItems(awaiter, icons);
        }

        protected virtual async void ProcessItems(Awaiter<bool> awaiter, IEnumerable<IconIndex> icons)
        {
            var actions = GetSubstituteActions(icons);

            await _actionLauncher.StartActionAsync(actions);

            awaiter.Release();
        }

        protected virtual AbstractIntervalAction GetSubstituteActions(IEnumerable<IconIndex> icons)
        {
            var actions = icons.Select(GetSubstituteIconAction).ToList();

            Action funcClearSubstituteEntities = () =>
            {
                _engine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            };

            // Marker entities are cleared only after every icon's parallel action has finished.
            return new SequenceInterval(
                new ParallelInterval(actions),
                new FuncIntervalAction(funcClearSubstituteEntities)
            );
        }

        protected virtual AbstractIntervalAction GetSubstituteIconAction(IconIndex iconIndex)
        {
            var subActions = new List<AbstractIntervalAction>();

            var iconEntity = _reelEngine.GetStopedEntity(iconIndex.Reel, iconIndex.Line);
            const string animationName = "";
            const string substituteAnimationName = "";
            var iconModel = _iconModel.Icon(iconIndex.DrawableIndex);
            var iconAnimationDuration = iconModel.GetActions()[animationName].DurationInMilliseconds;
            // Each icon's branch starts its animation at once and runs alongside its sound and the
            // delayed swap below.
            subActions.Add(new FuncIntervalAction(() => _reelEngine.StartAnimation(iconEntity, animationName)));

            var iconSound = _iconModel.GetIconSound(iconIndex.DrawableIndex);
            if (iconSound != null)
            {
                subActions.Add(new PlaySoundAction(iconSound));
            }

            // The swap waits the full length of the icon animation before replacing the entity.
            subActions.Add(
                new SequenceInterval(
                    new EmptyIntervalAction((int)iconAnimationDuration),
                    new FuncIntervalAction(() =>
                    {
                        Action funcClearSubstituteEntities = () => _reelEngine.SubstituteEntity(
                            iconIndex.Reel,
                            iconIndex.Line,
                            iconIndex.DrawableIndex,
                            _substituteIcons.GetSubstituteIconId(iconIndex.DrawableIndex),
                            true,
                            substituteAnimationName
                        );

                        funcClearSubstituteEntities();
                    }),
                    new FuncIntervalAction(() =>
                    {
                        // Stops the substitute animation on every entity that carries the
                        // substitute marker, not only this icon's.
                        var index = _engine.GetComponentIndex(SubstituteSystem.SubstituteMarker);
                        var filter = _engine.GetFilterByIndex(index);
                        var markedEntities = _engine.GetEntities(filter);
                        foreach (var m in markedEntities.Array)
                        {
                            _reelEngine.StopAnimation(m, substituteAnimationName);
                        }
                    }),
                    new FuncIntervalAction(() => iconEntity.Set(_drawableIndex, _substituteIcons.GetSubstituteIconId(iconIndex.DrawableIndex))),
                    iconSound == null ? new EmptyIntervalAction(0) : new StopSoundAction(iconSound)
                )
            );

            return new ParallelInterval(subActions);
        }
    }
}

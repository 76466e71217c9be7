/*
 * When a stop ends the final free spin with sticky indexes present, this restores the icons on
 * reel engine 0. The stopped entity of each icon from SpinResult.FindRestoredIcons has its
 * drawable index set to 25, and entities carrying the substitute marker are removed. All of this
 * runs as one parallel action through an ActionLauncher, which Initialize creates and Deinitialize
 * disposes.
 */
namespace TelmeRia.Slot.Slot.Slot170
{
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Core;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
    using TelmeRia.Slot.Components;
    using TelmeRia.Slot.MultiEngine;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using ReelsEngine.Components;
    using Slots.Common.Utils;

    internal class Slot170SubstituteIconComponent : MultiEngineStickyIconComponent, IRunnerComponent
    {
        private ActionLauncher _actionLauncher;

        public Slot170SubstituteIconComponent(params int[] staticEngineIndexes)
            : base(staticEngineIndexes)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _actionLauncher = new ActionLauncher(MachineEnvironment.GameScene.Game.FramePulse);
        }

        public override void Deinitialize()
        {
            _actionLauncher?.Dispose();
            _actionLauncher = null;
            base.Deinitialize();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            var previous = GameStateMachine.Stop.PreviousResponse;
            var current = GameStateMachine.Stop.CurrentResponse;
            // Run proceeds only when the previous response had exactly 1 free spin and the current
            // one has 0. For example, previous 2 and current 1 returns here.
            if (previous == null ||
                previous.CurrentFreeSpins != 1 ||
                current.CurrentFreeSpins != 0 ||
                !current.StickyIndexes.Any())
            {
                return;
            }

            var reelEngine = MultiEnviroment.MultiReelEngines.ReelEngines[0];
            var engineEntities = reelEngine.EntitiesEngine;
            var stickyIndices = SpinResult.FindRestoredIcons();
            var actions = new List<AbstractIntervalAction>();
            foreach (var iconIndicex in stickyIndices)
            {
                // The entity is fetched now but changed only when the action runs.
                var stopedEntity = reelEngine.GetStopedEntity(iconIndicex.Reel, iconIndicex.Line);
                actions.Add(new FuncIntervalAction(() =>
                {
                    stopedEntity.Set(
                        engineEntities.GetComponentIndex(ComponentNames.DrawableIndex),
                        25);
                }, true));
            }

            // Removal of the substitute-marked entities is part of the same parallel group as the
            // drawable changes.
            actions.Add(new FuncIntervalAction(() =>
            {
                engineEntities.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
            }, true));

            // A reference is added to the awaiter before awaiting and released only after all the
            // actions finish.
            awaiter.AddRef();
            await _actionLauncher.StartActionAsync(new ParallelInterval(actions));
            awaiter.Release();
        }
    }
}

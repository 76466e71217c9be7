/*
 * Extension methods that turn a reel icon into a timed interval action: play its sound, start its
 * animation, then wait for the length of one of its named actions. The GetStartIconAction and
 * GetIconAction overloads differ only in where they get the reel engine and icon model, and every
 * one of them goes through GetStartIconActionInternal. StopIconAction is the matching stop on the
 * main reel engine, and StopAnticipators halts every anticipator on every reel.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Activators.BaseGameActivators;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.Animation;
using ReelsEngine.Components;
using TelmeRia.Shared.Slot.MultiEngine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Ext;
using Index = Monosyne.Entities.Index;

namespace TelmeRia.Slot.Components.ProgressPanel
{
    static class ProgressPanelHelper
    {
        public static void StopAnticipators(this GameEnvironment gameEnvironment)
        {
            // Each activator gets Stop for every reel index from 0 to ReelCount - 1.
            for (int i = 0; i < gameEnvironment.ReelConfig.ReelCount; i++)
            {
                foreach (var activator in gameEnvironment.AnticipatorActivator)
                {
                    activator.Stop(i);
                }
            }
        }

        public static AbstractIntervalAction GetStartIconAction(this GameEnvironment gameEnvironment, Entity entity)
        {
            return GetStartIconActionInternal(gameEnvironment.ReelEngine, gameEnvironment.IconModel, entity);
        }

        public static AbstractIntervalAction GetStartIconAction(this MultiEngineMachineEnvironment environment, int index, Entity entity)
        {
            return GetStartIconActionInternal(
                environment.MultiReelEngines.ReelEngines[index],
                environment.IconModel,
                entity);
        }

        public static AbstractIntervalAction GetStartIconAction(this ReelEngine engine, Entity entity)
        {
            return GetStartIconActionInternal(engine, engine.IconModel, entity);
        }
        
        public static AbstractIntervalAction GetIconAction(this ReelEngine engine, Entity entity, string actionName = "")
        {
            return GetStartIconActionInternal(engine, engine.IconModel, entity, actionName);
        }

        static AbstractIntervalAction GetStartIconActionInternal(ReelEngine engine, IIconModel iconModel, Entity entity, string actionName = "")
        {
            // A null entity gives an empty action, so nothing plays and there is no wait.
            if (entity == null)
                return new EmptyIntervalAction();

            // The icon index is read from the entity's drawable index component, which is looked
            // up by name on this engine.
            var iconIndexIdx = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var iconIndex = entity.Get<int>(iconIndexIdx);

            var icon = iconModel.Icon(iconIndex);
            // The sound always comes from the engine's own icon model, even when a different
            // iconModel is passed in for the icon.
            var iconSound = engine.IconModel.GetIconSound(iconIndex);

            // The wait uses the duration of the action named actionName, which is the empty name
            // by default; if no icon is found, the wait is 0 ms.
            var duration = icon?.GetActions()[actionName].DurationInMilliseconds ?? 0;
            return new SequenceInterval(
                new FuncIntervalAction(() => iconSound?.Play(), true),
                new FuncIntervalAction(() => engine.StartAnimation(entity), true),
                new EmptyIntervalAction(duration));
        }

        public static AbstractIntervalAction StopIconAction(this GameEnvironment gameEnvironment, Entity entity)
        {
            if (entity == null)
                return new EmptyIntervalAction();

            var iconIndexIdx = gameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var iconIndex = entity.Get<int>(iconIndexIdx);

            var iconSound = gameEnvironment.ReelEngine.IconModel.GetIconSound(iconIndex);
            
            // Stops the sound before the animation and adds no wait, so the action ends as soon as
            // both calls have run.
            return new SequenceInterval(
                new FuncIntervalAction(() => iconSound?.Stop(), true),
                new FuncIntervalAction(() => gameEnvironment.ReelEngine.StopAnimation(entity), true));
        }
    }
}

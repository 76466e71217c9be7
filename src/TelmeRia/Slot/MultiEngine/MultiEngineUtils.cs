/*
 * Builds combined reel-stop actions for several reel engines and finds the spin config that
 * matches the current slot state. Both builders start with the pan-zoom part made from the game
 * configs and then append one action per engine from the supplied factory. The two builders differ
 * only in their parameter and return types. Finding the spin config takes two steps: the state
 * gives a config name through Mapper, and the name gives the config through SpinConfigs.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Common.Infra;
using Monosyne.Actions.Interval;
using System.Linq;
using TelmeRia.Core.Instructions;
using System;

namespace TelmeRia.Slot.MultiEngine
{
    public static partial class MultiEngineUtils
    {
        public static AbstractIntervalAction CreateAnticipationAllEnginesSeriesAction(
            this IReadOnlyList<ReelEngine> reelEnginesOrigins,
            IReadOnlyList<IGameConfig> gameConfigs,
            Func<int, AbstractIntervalAction> createAction)
        {
            // The factory is called once for each index from 0 to the engine count minus one, so
            // three engines give createAction(0), createAction(1) and createAction(2).
            return PanZoomAction.CreatePartial(gameConfigs).Concat(
                    Enumerable.Range(0, reelEnginesOrigins.Count).Select(createAction).ToArray())
                .ToAction();
        }

        public static FlexibleParallelIntervalAction CreateActicipationAllEnginesParallelAction
            (this IReadOnlyList<ReelEngine> reelEnginesOrigins,
                IReadOnlyCollection<IGameConfig> gameConfigs,
                Func<int, AbstractIntervalAction> createAction)
        {
            return PanZoomAction.CreatePartial(gameConfigs).Concat(
                Enumerable.Range(0, reelEnginesOrigins.Count).Select(createAction).ToArray()).ToAction();
        }

        public static string GetCurrentSpinConfigName(IGameConfig config, ISlotStateProvider slotStateProvider) =>
            config.Mapper[slotStateProvider.State];

        public static ISpinConfig GetSpinConfig(ISlotStateProvider state, IGameConfig gameConfig)
        {
            var spinConfigName = gameConfig.Mapper[state.State];
            return gameConfig.SpinConfigs[spinConfigName];
        }
    }
}

/*
 * Creates one Slot143ReelEngine per engine index for the multi-engine setup, treating index 0 as
 * the base-game engine and every other index as free spins. Each engine gets its own offset
 * calculator and the true fixFirstLineShift flag, and it is initialized before being returned.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot143
{
    internal class Slot143ReelEngineComponent : MultiEngineReelEngineComponent
    {
        public Slot143ReelEngineComponent() : base(false)
        {
        }

        protected override ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            // Only index 0 reads the base-game column heights; the others, including index 1 used
            // by the nudging code, read the free-spin heights.
            var isBaseReelEngine = index == 0;
            return new Slot143ReelEngine(
                environment.Game,
                environment.MultiIconRenderObjects[index],
                environment.MultiAnimIconRenderObjects[index],
                environment.MultiIconModels[index],
                environment.MultiReelsConfigs[index],
                environment.MultIconEnumerators[index],
                new Slot143ReelEngineOffsetCalculator(),
                true,
                isBaseReelEngine
            ).Initialize();
        }
    }
}

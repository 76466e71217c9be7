/*
 * Sets up a multi-engine reel component where one engine, index 4 by default, serves as an
 * animation engine. ProcessEnvironment disables that engine for responses and for updates, makes
 * it the environment's ReelEngine, and links it to engine 0 as its regular engine.
 * CreateReelEngine builds a Slot137ReelEngine for each index.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot137.ReelsEngine
{
    internal class Slot137ReelEngineComponent : MultiEngineReelEngineComponent
    {
        private readonly int _animEngineIndex;

        public Slot137ReelEngineComponent(int animEngineIndex = 4)
        : base(false)
        {
            _animEngineIndex = animEngineIndex;
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();

            var env = (MultiEngineMachineEnvironment) MachineEnvironment;
            var animEngine = env.MultiReelEngines.ReelEngines[_animEngineIndex];
            // The animation engine is flagged inactive both in the response holder and on the
            // engine itself.
            env.MultiResponseHolder.IsActiveEngines[_animEngineIndex] = false;
            animEngine.Active = false;
            // The environment's single ReelEngine then refers to the animation engine.
            env.ReelEngine = animEngine;

            ((Slot137ReelEngine) ReelEngines[_animEngineIndex]).SetRegularReelEngine(ReelEngines[0]);
        }

        /// <summary>
        /// Every index gets a Slot137ReelEngine, which the cast in ProcessEnvironment needs at the
        /// animation index.
        /// </summary>
        protected override Core.ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            return new Slot137ReelEngine(environment.Game,
                    environment.MultiIconRenderObjects[index],
                    environment.MultiAnimIconRenderObjects[index],
                    environment.MultiIconModels[index],
                    environment.MultiReelsConfigs[index],
                    environment.MultIconEnumerators[index], false)
                .Initialize();
        }
    }
}

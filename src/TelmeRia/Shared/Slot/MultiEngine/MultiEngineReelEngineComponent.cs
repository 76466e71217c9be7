/*
 * Sets up the reel engines of a multi-engine machine. ProcessEnvironment copies the per-engine
 * reel configs and icon enumerators into the environment, builds one ReelEngine per engine from
 * the index-matched environment collections, and publishes them as MultiReelEngines. Each engine's
 * ActiveChanged event toggles the visibility of its two render components, and the initial Active
 * state comes from the response holder. The environment's icon models and both render object
 * collections must already hold an entry per engine.
 */
using System.Collections.ObjectModel;
using Core.Storage;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using XLog;
using static TelmeRia.Shared.Utils;

namespace TelmeRia.Shared.Slot.MultiEngine
{
    internal class MultiEngineReelEngineComponent : ReelEngineComponent<ReelEngine>
    {
        protected GameComponent[] _animRenderObjects;
        protected GameComponent[] _iconsRenderObjects;
        protected ReadOnlyCollection<ReelEngine> ReelEngines { get; private set; }

        public MultiEngineReelEngineComponent(bool fixFirstLineShift = false) : base(fixFirstLineShift) { }

        public override void ProcessEnvironment()
        {
            var multiEnv = (MultiEngineMachineEnvironment) MachineEnvironment;
            var multiSlotParams = multiEnv.MultiSlotParams;
            var enginesCount = multiEnv.EnginesCount;

            // Create configs
            multiEnv.MultiReelsConfigs = multiSlotParams.MultiReelConfigs;
            // These must be assigned before the loop, since CreateReelEngine reads them by index.
            multiEnv.MultIconEnumerators = multiSlotParams.MultiIconEnumerators;

            // Create Render Objects
            _animRenderObjects = new GameComponent[enginesCount];
            _iconsRenderObjects = new GameComponent[enginesCount];

            var reelEngines = new ReelEngine[enginesCount];
            for (int engineIndex = 0; engineIndex < enginesCount; engineIndex++)
            {
                // A per-iteration copy, so each ActiveChanged handler captures its own engine
                // index rather than the shared loop variable.
                var index = engineIndex;
                _animRenderObjects[index] = multiEnv.MultiAnimIconRenderObjects[index].GameComponent;
                _iconsRenderObjects[index] = multiEnv.MultiIconRenderObjects[index].GameComponent;
                var reelEngine = CreateReelEngine(index, multiEnv);
                reelEngines[engineIndex] = reelEngine;
                reelEngine.ActiveChanged += (updateable) => ActiveChanged(index);
            }

            ReelEngines = new ReadOnlyCollection<ReelEngine>(reelEngines);
            multiEnv.MultiReelEngines = new MultiReelEngines(reelEngines);

            // Multi-engine code must use MultiReelEngines, because the single ReelEngine slot is
            // left null.
            MachineEnvironment.ReelEngine = null;

            // Runs after the handlers are attached, so if setting Active raises ActiveChanged the
            // render objects follow. IsActiveEngines needs at least as many entries as there are
            // engines.
            UpdateEnginesActiveState(multiEnv.MultiResponseHolder);
        }

        private void UpdateEnginesActiveState(MultiEngineResponseHolder multiEngineResponseHolder)
        {
            for (int i = 0; i < ReelEngines.Count; i++)
            {
                ReelEngines[i].Active = multiEngineResponseHolder.IsActiveEngines[i];
            }
        }

        protected virtual void ActiveChanged(int index)
        {
            // Both render components are shown while the engine is active and hidden otherwise.
            Utils.SetVisibility(_animRenderObjects[index], ReelEngines[index].Active);
            Utils.SetVisibility(_iconsRenderObjects[index], ReelEngines[index].Active);
        }

        protected virtual ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            return new ReelEngine(
                    environment.Game,
                    environment.MultiIconRenderObjects[index],
                    environment.MultiAnimIconRenderObjects[index],
                    environment.MultiIconModels[index],
                    environment.MultiReelsConfigs[index],
                    environment.MultIconEnumerators[index],
                    FixFirstLineShift)
                .Initialize();
        }

    }
}

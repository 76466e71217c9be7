/*
 * Builds one ReelEngine for each index of a multi-engine machine. For that index it takes the icon
 * render objects, animated render objects, icon model, reel config and icon enumerator from the
 * four injected collections. Initialize runs the base initialization first and then initializes
 * every engine in ReelEngines.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.ReelsEngine
{
    internal class Slot280ReelEngineComponent : MultiEngineReelEngineComponent
    {
        private readonly IMultiEngineIconRenderObjects _iconRenderObjects;
        private readonly IMultiIconModel _multiIconModel;
        private readonly IMultiReelsConfigs _reelsConfigs;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;

        public Slot280ReelEngineComponent(
            IMultiEngineIconRenderObjects iconRenderObjects,
            IMultiIconModel multiIconModel,
            IMultiReelsConfigs reelsConfigs,
            IMultiEngineIconEnumerators iconEnumerators
        ) : base(false)
        {
            _iconRenderObjects = iconRenderObjects;
            _multiIconModel = multiIconModel;
            _reelsConfigs = reelsConfigs;
            _iconEnumerators = iconEnumerators;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Engines are initialized in list order, and only after the base initialization has
            // returned.
            ReelEngines.ForEach(x =>
            {
                x.Initialize();
            });
        }

        /// <summary>
        /// Index i reads entry i from each of the five lists below, so every list needs at least as
        /// many entries as the number of engines created.
        /// </summary>
        protected override ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            return new ReelEngine(Game, 
                _iconRenderObjects.IconRenderObjects[index],
                _iconRenderObjects.AnimIconRenderObjects[index],
                _multiIconModel.IconModels[index],
                _reelsConfigs.ReelsConfigs[index],
                _iconEnumerators.IconEnumerators[index],
                true);
        }
    }
}

/*
 * Builds and initializes the reel engines of a multi-engine slot, choosing the engine type for
 * each index. CreateReelEngine takes the render objects, icon model, reels config and icon
 * enumerator for its index from the injected multi-engine holders, so each of those lists must
 * cover every engine index. Indexes the battle config marks as counter engines get a
 * Slot272BattleReelEngine, and all other indexes get a plain ReelEngine. Initialize initializes
 * every engine and then switches off the animation engine.
 */
using TelmeRia.Core;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.ReelsEngine
{
    internal class Slot272ReelEngineComponent : MultiEngineReelEngineComponent
    {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly IMultiEngineResponseHolder _responseHolder;
        private readonly IMultiEngineIconRenderObjects _iconRenderObjects;
        private readonly IMultiIconModel _multiIconModel;
        private readonly IMultiReelsConfigs _reelsConfigs;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;

        public Slot272ReelEngineComponent(ISlot272RegularConfig regularConfig, ISlot272BattleConfig battleConfig, IMultiEngineResponseHolder responseHolder, IMultiEngineIconRenderObjects iconRenderObjects, IMultiIconModel multiIconModel, IMultiReelsConfigs reelsConfigs, IMultiEngineIconEnumerators iconEnumerators) : base(false)
        {
            _regularConfig = regularConfig;
            _battleConfig = battleConfig;
            _responseHolder = responseHolder;
            _iconRenderObjects = iconRenderObjects;
            _multiIconModel = multiIconModel;
            _reelsConfigs = reelsConfigs;
            _iconEnumerators = iconEnumerators;
        }

        public override void Initialize()
        {
            base.Initialize();
            ReelEngines.ForEach(x=>x.Initialize());

            var animEngine = ReelEngines[_regularConfig.AnimEngineIndex];
            // The animation engine is marked inactive in two places, the shared response holder's
            // flags and the engine itself, and only after all engines have been initialized.
            _responseHolder.IsActiveEngines[_regularConfig.AnimEngineIndex] = false;
            animEngine.Active = false;
        }

        protected override ReelEngine CreateReelEngine(int index, MultiEngineMachineEnvironment environment)
        {
            if(_battleConfig.IsCounterEngine(index))
                return new Slot272BattleReelEngine(Game, _iconRenderObjects.IconRenderObjects[index],
                    _iconRenderObjects.AnimIconRenderObjects[index], _multiIconModel.IconModels[index],
                    _reelsConfigs.ReelsConfigs[index], _iconEnumerators.IconEnumerators[index], true);

            // Only the animation engine gets false for the last constructor argument, so every
            // other regular engine gets true, as the battle engines do.
            bool isAnimation = _regularConfig.AnimEngineIndex == index;
            return new ReelEngine(Game, _iconRenderObjects.IconRenderObjects[index],
                _iconRenderObjects.AnimIconRenderObjects[index], _multiIconModel.IconModels[index],
                _reelsConfigs.ReelsConfigs[index], _iconEnumerators.IconEnumerators[index], !isAnimation);
        }
    }
}

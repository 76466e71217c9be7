/*
 * Installs the Slot93 free-fall action-plan builder into the machine environment, replacing
 * whatever builder was set there. Load must run before ProcessEnvironment, because Load captures
 * the game config the builder receives.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Shared.Slot.SlotCommon.Slot57;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot93
{
    internal class Slot93FreeFallActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        private IGameConfig _gameConfig;
        private readonly Slot93FeatureComponent _slot93FeatureComponent;

        public Slot93FreeFallActionPlanBuilderComponent(
            Slot93FeatureComponent slot93FeatureComponent)
        {
            _slot93FeatureComponent = slot93FeatureComponent;
        }

        public override void Load(TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            base.Load(context);
            _gameConfig = context.ReelsGame.GameConfig;
        }

        public override void ProcessEnvironment()
        {
            // The cast yields null if the environment's engine is not a FreeFallReelsEngine, and
            // that null is passed on unchanged.
            var engine = MachineEnvironment.ReelEngine as FreeFallReelsEngine;
            // The fall delay is fixed at 200 and the reels delay at 0 here, whatever the game
            // config holds.
            MachineEnvironment.AbstractActionPlanBuilder = new Slot93FreeFallActionPlanBuilder(
                engine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimIconRenderObject,
                MachineEnvironment.AnimationName,
                200f,
                0f,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons,
                _graphicsSlotParams.WildEnumerator,
                _gameConfig,
                _slot93FeatureComponent,
				MachineEnvironment.EventAggregator
            );
        }

    }
}

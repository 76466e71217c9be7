/*
 * Builds the game's action plan builder from the machine environment, publishes it as the
 * environment's abstract builder, and keeps its respin and skip flags in step with respin messages
 * from the event aggregator. ProcessEnvironment must run before any respin message arrives,
 * because every handler dereferences the builder that it creates.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using ReelsEngine.Components;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeActionPlanBuilderComponent : BaseActionPlanBuilderComponent,
        IListener<CabaretRougeRespins.Start>,
        IListener<CabaretRougeRespins.End>,
        IListener<CabaretRougeRespins.Skip>
    {
        private CabaretRougeActionPlanBuilder _actionPlanBuilder;

        public override void ProcessEnvironment()
        {
            _actionPlanBuilder = new CabaretRougeActionPlanBuilder(
                MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel,
                MachineEnvironment.LineRenderObject,
                MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator,
                MachineEnvironment.WildActivator,
                MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons, 
                _graphicsSlotParams.WildEnumerator,
                MachineEnvironment.EventAggregator
            );
            // Other components read the builder from this property, so this assignment is what
            // makes the game use this builder.
            MachineEnvironment.AbstractActionPlanBuilder = _actionPlanBuilder;
        }

        public override void Subscribe()
        {
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }

        public void Handle(CabaretRougeRespins.Start message)
        {
            _actionPlanBuilder.IsRespins = true;
        }

        public void Handle(CabaretRougeRespins.End message)
        {
            // Ending respins clears only IsRespins; IsSkip is left as it was set.
            _actionPlanBuilder.IsRespins = false;
        }

        public void Handle(CabaretRougeRespins.Skip message)
        {
            // A skip is recorded only while respins are active; a skip that arrives outside
            // respins is dropped.
            if (_actionPlanBuilder.IsRespins)
            {
                _actionPlanBuilder.IsSkip = true;
            }
        }
    }
}

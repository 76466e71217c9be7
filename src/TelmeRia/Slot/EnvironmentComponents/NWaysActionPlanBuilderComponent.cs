/*
 * Plugs an n-ways action plan builder into the machine environment. It passes on the reel engine,
 * line model and renderer, and animation name from the environment, the anticipator, wild and
 * feature activators, the wild icons and wild enumerator from the graphics slot parameters, and
 * the mini-game indexes it was constructed with.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Components;
using TelmeRia.Core.ReelsEnvironment;
using TelmeRia.Core.ReelsEnvironment.Components;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using Slots.Common;
using TelmeRia.Core.Resources;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.SlotCommon.Slot49;

namespace TelmeRia.Slot.EnvironmentComponents
{
    internal class NWaysActionPlanBuilderComponent : BaseActionPlanBuilderComponent
    {
        /// <summary>
        /// Kept as given to the constructor and passed unchanged to the builder in
        /// ProcessEnvironment.
        /// </summary>
        protected IList<int> _miniGameIndexes;

        public NWaysActionPlanBuilderComponent(IList<int> miniGameIndexes)
        {
            _miniGameIndexes = miniGameIndexes;
        }

        /// <summary>
        /// Reads the activators from MachineEnvironment, so this has to run after the components
        /// that set them.
        /// </summary>
        public override void ProcessEnvironment()
        {

            MachineEnvironment.AbstractActionPlanBuilder = new NWaysActionPlanBuilder(MachineEnvironment.ReelEngine,
                MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject, MachineEnvironment.AnimationName,
                MachineEnvironment.AnticipatorActivator, MachineEnvironment.WildActivator, MachineEnvironment.FeatureActivator,
                _graphicsSlotParams.WildIcons, _graphicsSlotParams.WildEnumerator,
                _miniGameIndexes);
        }
    }
}

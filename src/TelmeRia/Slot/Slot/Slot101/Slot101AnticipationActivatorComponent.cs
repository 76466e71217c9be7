/*
 * Sets up anticipation for this slot. It loads and initializes the anticipator scene from the
 * resource convention's path, then builds activator descriptions and activators from it. It keeps
 * the two DTO activators in the base fields and installs the first created activator in the
 * machine environment.
 */
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Slot.ReferenceAnticipators;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101AnticipationActivatorComponent : ReferenceAnticipatorsActivatorComponent
    {
        public override void ProcessEnvironment()
        {
            _anticipatorsScene = _resourceFactory.Load<Monosyne.Scene.V3.AbstractNode>(_resourceConvention.AnticipatorsPath);
            _anticipatorsScene.Initialize();
            
            var anticipatorDtos = GetAnticipatorDto(_resourceConvention);
            IList<IReelAnimationActivator> anticipatorActivator = CreateAnticipatorActivator(anticipatorDtos);

            _anticipatorsActivator = anticipatorDtos.AnticipatorsActivator;
            _anticipatorsBgActivator = anticipatorDtos.AnticipatorsBgActivator;

            // Only entry 0 is replaced, so the created list must hold at least one activator.
            MachineEnvironment.AnticipatorActivator[0] = anticipatorActivator[0];
        }
    }
}

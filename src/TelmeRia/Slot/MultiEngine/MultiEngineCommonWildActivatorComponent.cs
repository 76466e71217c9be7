using System.Collections.Generic;
using ReelsEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The wild activator component of a machine with several engines: the wild settings of
    /// CommonWildActivatorComponent plus the resource names of the engines' holders (the animated
    /// icons holder of engine n is the convention's AnimIconHolderName with n); the machine makes
    /// one activator for each engine into MultiEngineMachineEnvironment.MultiEngineWildActivators.
    /// </summary>
    public class MultiEngineCommonWildActivatorComponent : CommonWildActivatorComponent
    {
        protected readonly IResourceNameConvention _resourceConvention;

        public MultiEngineCommonWildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes, int maxWildsPerReel,
            List<int> wildReelsIndexes, IResourceNameConvention resourceConvention)
            : base(slotColumns, wildIndexes, maxWildsPerReel, wildReelsIndexes)
        {
            _resourceConvention = resourceConvention;
        }
    }
}

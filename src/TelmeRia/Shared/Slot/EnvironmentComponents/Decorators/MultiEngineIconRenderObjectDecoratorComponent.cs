/*
 * Reads the per-engine icon and animation render objects from the multi-engine environment on each
 * access.
 */
using ReelsEngine.ReelsSceneObjects;
using System.Collections.ObjectModel;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the icon render objects of a multi-engine machine, one per engine.
    /// </summary>
    public class MultiEngineIconRenderObjectDecoratorComponent : EnvironmentComponent, IMultiEngineIconRenderObjects
    {
        /// <summary>
        /// The cast runs on each access and throws InvalidCastException when the environment is not
        /// a MultiEngineMachineEnvironment.
        /// </summary>
        private MultiEngineMachineEnvironment MultiEnvironment => (MultiEngineMachineEnvironment)MachineEnvironment;

        public ReadOnlyCollection<IReelsIconsObject> IconRenderObjects => MultiEnvironment.MultiIconRenderObjects;

        public ReadOnlyCollection<IReelsIconsObject> AnimIconRenderObjects => MultiEnvironment.MultiAnimIconRenderObjects;
    }
}

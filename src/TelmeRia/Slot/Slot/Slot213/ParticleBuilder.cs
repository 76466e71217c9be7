/*
 * Implements IParticleBuilder by passing each requested path, together with the resource factory
 * given at construction, to Utils.Load and returning the GameComponent it produces.
 */
using TelmeRia.Shared;
using ContentSystem;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using StatableNode = Monosyne.Scene.V3.StatableNode;

namespace TelmeRia.Slot.Slot.Slot213
{
    /// <summary>
    /// Loads particle resources by path through the given resource factory.
    /// </summary>
    internal class ParticleBuilder : IParticleBuilder
    {
        /// <summary>
        /// Set once in the constructor and reused for every Build call.
        /// </summary>
        private readonly IResourceFactory _resourceFactory;

        public ParticleBuilder(IResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }

        public GameComponent Build(string path)
        {
            return Utils.Load(_resourceFactory, path);
        }
    }
}

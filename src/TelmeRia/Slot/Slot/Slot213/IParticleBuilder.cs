/*
 * Builds a particle GameComponent from a resource path string.
 */
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot213 {
    interface IParticleBuilder {
        GameComponent Build(string path);
    }
}

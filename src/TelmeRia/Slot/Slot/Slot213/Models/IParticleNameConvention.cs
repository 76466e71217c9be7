/*
 * Supplies the resource path string for particles.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot213.Models {
    interface IParticleNameConvention {
        String ParticleResourcesPath { get; }
    }
}

/*
 * Exposes two read-only collections of reels icon objects, one for regular icon rendering and one
 * for animated icon rendering.
 */
using System.Collections.ObjectModel;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IMultiEngineIconRenderObjects
    {
        ReadOnlyCollection<IReelsIconsObject> IconRenderObjects { get; }

        ReadOnlyCollection<IReelsIconsObject> AnimIconRenderObjects { get; }
    }
}

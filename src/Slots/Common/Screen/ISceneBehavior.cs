using System;
using Monosyne.Scene.V3;

namespace Slots.Common.Screen
{
    /// <summary>
    /// A piece of behaviour attached to a shown scene (centering, closing, rotating ...).
    /// </summary>
    public interface ISceneBehavior : IDisposable
    {
        void AttachTo(ContainerNode node);
    }
}

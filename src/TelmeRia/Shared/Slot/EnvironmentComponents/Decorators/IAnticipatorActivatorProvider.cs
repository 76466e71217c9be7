/*
 * Exposes, as a list, the reel animation activators used for anticipation.
 */
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    public interface IAnticipatorActivatorProvider
    {
        IList<IReelAnimationActivator> AnticipatorActivator { get; }
    }
}

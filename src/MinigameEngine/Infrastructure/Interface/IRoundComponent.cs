/*
 * Declares a disposable component bound to a scene node that can be enabled, started and fed
 * messages.
 */
using System;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Messaging;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IRoundComponent : IDisposable
    {
        GameComponent Source { get; }
        bool Enable { get; set; }

        void ProceedMessage(IMessageCore message);
        void Start();
    }
}

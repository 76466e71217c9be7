/*
 * Declares a disposable scene element with a settable fade and draw order.
 */
using System;
using Monosyne.Components;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface IFadeElement : IDisposable
    {
        float Fade { get; set; }
        int DrawOrder { get; set; }

        GameComponent SceneElement { get; }

    }
}

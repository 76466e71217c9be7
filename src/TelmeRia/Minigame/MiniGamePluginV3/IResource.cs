/*
 * Builds GameComponents by key, removes them with a bool result, and reports whether it is in use.
 */
using System;
using Monosyne;
using Monosyne.Components;


namespace TelmeRia.Minigame.MiniGamePluginV3
{
    public interface IResource : IDisposable
    {
        bool IsUsed { get; }

        GameComponent Build(Game game, string key);

        bool Remove(GameComponent sceneObject);
    }
}

/*
 * Declares a registry of game-button and mouse-wheel listeners over a touch panel. Button
 * listeners come as Action<bool> delegates or as GameComponent instances, each keyed by a
 * GameButton. Removal works for one listener on one button, for a component across all buttons,
 * for every listener of one button, or for all listeners at once.
 */
using System;
using Monosyne;
using Monosyne.Components;
using Monosyne.Input;


namespace TelmeRia
{
    public interface IGameControlsManager
    {
        void Initialize();

        void SetTouchPanel(ITouchPanel touchPanel);

        void AddGameButtonListener(Action<bool> listener, GameButton buttonId);
        void RemoveGameButtonListener(Action<bool> listener, GameButton buttonId);

        void AddGameButtonListener(GameComponent listener, GameButton buttonId);

        void RemoveGameButtonListener(GameComponent listener, GameButton buttonId);

        void RemoveGameButtonListener(GameComponent listener);

        void RemoveAllListeners(GameButton buttonId);

        void RemoveAllListeners();

        void AddMouseWheelListener(Action<int> listener);
        void RemoveMouseWheelListener(Action<int> listener);
    }
}

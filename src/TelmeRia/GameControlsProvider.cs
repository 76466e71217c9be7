/*
 * Lazily created singleton that holds one IGameControlsManager; Manager stays null until some code
 * sets it.
 */
using System;

namespace TelmeRia
{
    public class GameControlsProvider
    {
        private IGameControlsManager _manager;

        public static GameControlsProvider Instance => _instance.Value;

        public IGameControlsManager Manager
        {
            get => _manager;
            set => _manager = value;
        }

        /// <summary>
        /// Lazy's default mode makes creation of the single instance thread-safe on first access.
        /// </summary>
        private static Lazy<GameControlsProvider> _instance = new Lazy<GameControlsProvider>(() => new GameControlsProvider());
    }
}

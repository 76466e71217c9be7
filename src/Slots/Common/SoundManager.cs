using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace Slots.Common
{
    /// <summary>
    /// Plays the click sound when a subscribed button is clicked.
    /// </summary>
    public class SoundManager
    {
        private readonly SoundPlayerNode _clickSound;
        private readonly Dictionary<AbstractButtonNode, Action> _handlers = new Dictionary<AbstractButtonNode, Action>();

        public SoundManager(SoundPlayerNode clickSound)
        {
            _clickSound = clickSound;
        }

        /// <summary>
        /// While true, clicks play no sound.
        /// </summary>
        public static bool DisableClickSound { get; set; }

        /// <summary>
        /// A button is subscribed once; subscribing it again does nothing.
        /// </summary>
        public void Subscribe(params AbstractButtonNode[] buttons)
        {
            foreach (var button in buttons)
            {
                if (button == null || _handlers.ContainsKey(button)) continue;
                Action handler = PlayClick;
                _handlers.Add(button, handler);
                button.Clicked += handler;
            }
        }

        public void Unsubscribe(params AbstractButtonNode[] buttons)
        {
            foreach (var button in buttons)
            {
                if (button == null || !_handlers.TryGetValue(button, out var handler)) continue;
                button.Clicked -= handler;
                _handlers.Remove(button);
            }
        }

        private void PlayClick()
        {
            if (!DisableClickSound) _clickSound.PlaySound();
        }
    }
}

using System;
using Monosyne;
using Monosyne.Scene.V2;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.CheatArea
{
    /// <summary>
    /// The touch area over the reels: a swipe asks for a spin, a long touch opens the custom
    /// cheats, and LastCheat is the outcome the next spin request sends.
    /// </summary>
    public abstract class AbstractCheatArea : SceneObject
    {
        public event Action Swipe;
        public event Action LongTouch;

        public ApiRequest.Cheat LastCheat { get; set; }

        /// <summary>
        /// Set against Active by the slots that lock the area: a disabled area raises nothing.
        /// </summary>
        public bool Disabled { get; set; }

        protected AbstractCheatArea(Game game) : base(game)
        {
        }

        protected void OnSwipe()
        {
            if (!Disabled && Active)
            {
                Swipe?.Invoke();
            }
        }

        protected void OnLongTouch()
        {
            if (!Disabled && Active)
            {
                LongTouch?.Invoke();
            }
        }
    }
}

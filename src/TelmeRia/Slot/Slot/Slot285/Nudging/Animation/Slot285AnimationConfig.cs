/*
 * Maps a nudge position to an animation id through a fixed five-entry table; positions outside 0
 * to 4 throw.
 */
using System;


namespace TelmeRia.Slot.Slot.Slot285.Nudging.Animation
{
    public class Slot285AnimationConfig
    {
        private static readonly Int32[] AnimationIds = new int[] { 0, 0, 0, 3, 4 };

        public int GetAnimationId(int position) => AnimationIds[position];
    }
}

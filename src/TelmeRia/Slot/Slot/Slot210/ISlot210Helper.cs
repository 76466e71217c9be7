/*
 * Bundles sound playback, reel-and-line screen positions, icon info lookup and posting events to
 * an icon by id.
 */
using Monosyne;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot210 {
    interface ISlot210Helper {
        void PlaySound(string wildShuffleSound);
        Vector2D PositionOnReel(int reelIndex, int lineIndex);
        IconsInfo GetIconInfo(int reel, int line, int iconId);
        void PostIconEvent(int iconId, string eventId);
    }
}

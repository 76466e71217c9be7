/*
 * Walking-wild variant bound to the "feature_holders_fs" scene, with the Sherlock-spins detector
 * and collide icon 23.
 */
using TelmeRia.Slot.Slot.Slot214.Switcher;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    class Slot214SherlokWalkingWildComponent : Slot214WalkingWildComponentBase
    {
        public Slot214SherlokWalkingWildComponent(int moveToCollideDelay) : base(
            sceneId: "feature_holders_fs",
            detector: new Slot214SherlockSpinsActivityDetector(),
            collideIconId: 23,
            moveToCollideDelay: moveToCollideDelay) { }
    }
}

/*
 * Walking-wild variant bound to the "feature_holders" scene, with the free-spins inactivity
 * detector and collide icon 13.
 */
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    class Slot214WalkingWildFreeSpinsComponent : Slot214WalkingWildComponentBase
    {
        public Slot214WalkingWildFreeSpinsComponent(int moveToCollideDelay) : base(
            sceneId: "feature_holders",
            detector: new FreeSpinsInactivityEngineDetector(),
            collideIconId: 13,
            moveToCollideDelay: moveToCollideDelay) { }
    }
}

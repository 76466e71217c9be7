/*
 * Records which reel and line a scene holder node belongs to, so the controller can find the
 * holder for a feature result.
 */
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot205.Bugs.Animations {
    internal class Slot205ReelAnimObject {
        public int Reel { get; }
        public int Line { get; }
        public ControlNode Holder { get; }

        public Slot205ReelAnimObject(int reel, int line, ControlNode holder) {
            Reel = reel;
            Line = line;
            Holder = holder;
        }
    }
}
